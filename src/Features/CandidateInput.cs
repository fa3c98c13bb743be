/*
 * Builds a short reading from typed characters in a Composition, looks the reading up in a
 * CandidateTable and commits a chosen character in its place. Type, Backspace and Space first
 * check the Composition against the text surface, so an edit made elsewhere drops the composition
 * before it grows. Subclasses decide which characters compose and may map the shown text to
 * another reading.
 */
using System;
using System.Collections.Generic;

namespace MellaLix.Features
{
    public abstract class CandidateInput : InputMethod
    {
        private readonly Func<CandidateTable> _table;
        private readonly int _maxLength;
        protected CandidateInput(Func<CandidateTable> table, int maxLength)
        {
            _table = table;
            _maxLength = maxLength;
        }

        protected Composition Composition { get; } = new Composition();
        public override bool Choosing { get { return Composition.Active; } }
        public override IReadOnlyList<char> Candidates
        {
            // Rebuilt from the current table on each read, so an inactive composition yields an
            // empty list.
            get { return Composition.Active ? _table().Lookup(ReadingOf(Composition.Shown)) : Array.Empty<char>(); }
        }

        protected abstract bool Accepts(char character);

        public override void Type(char character, ITextSurface text)
        {
            if (!Accepts(character))
            {
                Cancel();
                text.Insert(character.ToString());
                return;
            }
            Composition.Synchronize(text);
            // At the length limit the old reading is forgotten but left in the text, and this
            // character starts a new composition.
            if (Composition.Shown.Length >= _maxLength) { Composition.Cancel(); }
            Composition.Show(text, Composition.Shown + character);
        }

        public override bool Backspace(ITextSurface text)
        {
            Composition.Synchronize(text);
            if (!Composition.Active) { return false; }
            var shown = Composition.Shown;
            Composition.Show(text, shown.Substring(0, shown.Length - 1));
            return true;
        }

        public override bool Space(ITextSurface text)
        {
            Composition.Synchronize(text);
            if (!Composition.Active) { return false; }
            var candidates = Candidates;
            // Commits the first candidate; with none, the reading stays as plain typed text and
            // the composition ends.
            if (candidates.Count > 0) { Composition.Complete(text, candidates[0].ToString()); }
            else { Composition.Cancel(); }
            return true;
        }

        public override void Choose(char candidate, ITextSurface text) { Composition.Complete(text, candidate.ToString()); }
        public override void Cancel() { Composition.Cancel(); }
        protected virtual string ReadingOf(string shown) { return shown; }
    }

    public sealed class CandidateTable
    {
        private readonly Dictionary<string, char[]> _entries = new Dictionary<string, char[]>();

        public CandidateTable(string content)
        {
            foreach (var line in content.Split('\n'))
            {
                var separator = line.IndexOf(' ');
                // Skips lines with no space or a leading space, and a repeated reading keeps its
                // last line; for "ab xyz" the key is "ab" and the candidates are x, y and z.
                if (separator <= 0) { continue; }
                _entries[line.Substring(0, separator)] = line.Substring(separator + 1).Trim().ToCharArray();
            }
        }

        public char[] Lookup(string reading)
        {
            char[] candidates;
            return _entries.TryGetValue(reading, out candidates) ? candidates : Array.Empty<char>();
        }
    }
}
