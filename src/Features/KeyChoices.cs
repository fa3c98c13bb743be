/*
 * Holds the deadkey choice row for KeyLayout. Show stores the offered characters and resets to
 * page 0, NextPage cycles through the pages, and Row turns the current page into ten keys that
 * KeyLayout swaps into its top row. Focus records the cursor position to return to, and Release
 * drops focus without clearing the items.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MellaLix.Features
{
    // Presentation state: the deadkey choice row, its page and where the cursor returns when it closes.
    public sealed class KeyChoices
    {
        public const int Slots = 10;
        public const char NextPageLabel = '»';
        /// <summary>
        /// When the items are paged, the last slot becomes the next-page key, leaving nine slots
        /// for characters.
        /// </summary>
        private const int PagedSlots = Slots - 1;
        private IReadOnlyList<char> _items = Array.Empty<char>();
        private int _page;

        public bool Shown { get; private set; }

        public bool Focused { get; private set; }

        public int ReturnRow { get; private set; }

        public int ReturnIndex { get; private set; }

        // Offering a different set restarts from the first page, so replaying the same key leaves a visible row untouched.
        public bool Show(IReadOnlyList<char> items)
        {
            if (Shown && _items.SequenceEqual(items))
            {
                // Returning false tells the caller the row is already showing this set, so it need
                // not replace it.
                return false;
            }
            _items = items;
            _page = 0;
            Shown = true;
            return true;
        }

        public void Clear()
        {
            _items = Array.Empty<char>();
            _page = 0;
            Shown = false;
        }

        public void NextPage()
        {
            // Ceiling division by nine: 20 items give (20 + 8) / 9 = 3 pages, so the page cycles
            // 0, 1, 2, 0. Max keeps the modulus at least 1 for an empty set.
            var pages = (_items.Count + PagedSlots - 1) / PagedSlots;
            _page = (_page + 1) % Math.Max(pages, 1);
        }

        public void Focus(int row, int index)
        {
            ReturnRow = row;
            ReturnIndex = index;
            Focused = true;
        }

        public void Release()
        {
            Focused = false;
        }

        public List<Key> Row(float offset)
        {
            // Only more than ten items need paging; exactly ten fill every slot on a single page.
            var paged = _items.Count > Slots;
            var perPage = paged ? PagedSlots : Slots;
            var keys = new List<Key>();
            for (var slot = 0; slot < Slots; slot++)
            {
                var x = offset + slot;
                if (paged && slot == PagedSlots)
                {
                    keys.Add(new Key(KeyAction.NextPage, NextPageLabel, x, 1.0f));
                }
                else
                {
                    var item = _page * perPage + slot;
                    // Slots past the end get '\0', which KeyLayout.Label shows as an empty
                    // caption. With 20 items, page 2 shows items 18 and 19 and then seven empty
                    // slots.
                    var character = item < _items.Count ? _items[item] : '\0';
                    keys.Add(new Key(KeyAction.Choice, character, x, 1.0f));
                }
            }
            return keys;
        }
    }
}
