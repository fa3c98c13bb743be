/*
 * Positions an on-screen keyboard next to the dialog that owns a focused text field, first moving
 * the dialog itself when that frees room. Place undoes any earlier dialog move, resets the
 * keyboard, measures dialog, field and keyboard in screen pixels, and picks a list of candidate
 * slots from the dialog's size and shape. The first slot whose keyboard rect stays inside the
 * 16-pixel screen margin wins, with below the field as the fallback. Only one moved dialog and its
 * old position are remembered, and Restore puts it back.
 */
using MellaLix.Infrastructure;
using UnityEngine;

namespace MellaLix.Features
{
    public sealed class DialogPlacement : IDialogPlacement
    {
        private const float Margin = 8f;
        private const float ScreenMargin = 16f;
        private const float LargeShare = 0.5f;
        private const float SidePanelHeightShare = 0.5f;
        private const float SidePanelCenterShare = 0.4f;
        /// <summary>
        /// Array order is priority, because Choose takes the first slot that fits.
        /// </summary>
        private static readonly Slot[] DialogSlots = { Slot.BelowDialog, Slot.AboveDialog, Slot.BelowField, Slot.AboveField, Slot.RightOfDialog, Slot.LeftOfDialog };
        /// <summary>
        /// Tall panels whose center lies in the left 40% of the screen try the right side first.
        /// </summary>
        private static readonly Slot[] SideSlots = { Slot.RightOfDialog, Slot.BelowDialog, Slot.AboveDialog, Slot.BelowField, Slot.AboveField };
        private static readonly Slot[] FieldSlots = { Slot.BelowField, Slot.AboveField };
        private static readonly Slot[] CornerSlots = { Slot.BelowFieldCorner, Slot.AboveFieldCorner };
        private readonly DialogGeometry _geometry = new DialogGeometry();
        private RectTransform _dialog;
        private Vector3 _originalPosition;

        public void Place(RectTransform field, IKeyboardView keyboard)
        {
            Restore();
            keyboard.ResetPosition();
            var dialog = _geometry.FindDialog(field);
            var dialogBounds = _geometry.VisualBounds(dialog);
            var fieldBounds = _geometry.ScreenBounds(field);
            var keyboardBounds = keyboard.ScreenRect;
            // Height uses the larger of the current and maximum keyboard height, so the chosen
            // slot leaves room for the tallest keyboard. The final position still uses the actual
            // size.
            var size = new Vector2(keyboardBounds.width, Mathf.Max(keyboardBounds.height, keyboard.MaxHeight));
            // Dialogs covering more than half the screen area, or sticking out of it, are not
            // placed by dialog slots and only get slots tied to the field.
            var usable = IsUsable(dialogBounds);
            var shift = usable ? ShiftFor(dialogBounds, fieldBounds, size) : ShiftForField(dialogBounds, fieldBounds, size);
            if (shift != Vector2.zero)
            {
                Shift(dialog, shift);
                dialogBounds = Translate(dialogBounds, shift);
                fieldBounds = Translate(fieldBounds, shift);
            }
            var bottomLeft = PositionOf(Choose(SlotsFor(dialogBounds, usable), dialogBounds, fieldBounds, size),
                dialogBounds, fieldBounds, keyboardBounds.size);
            // Only y is clamped here, because x is already clamped by CornerX and CenterX or
            // checked by Fits for the side slots.
            var top = Screen.height - ScreenMargin - keyboardBounds.height;
            bottomLeft.y = Mathf.Clamp(bottomLeft.y, ScreenMargin, top);
            // MoveBy takes a relative offset, so the target bottom-left corner minus the current
            // one is passed.
            keyboard.MoveBy(bottomLeft - keyboardBounds.min);
        }

        public void Restore()
        {
            if (_dialog != null) { _dialog.position = _originalPosition; }
            _dialog = null;
        }

        private static Vector2 ShiftFor(Rect dialog, Rect field, Vector2 size)
        {
            if (IsSidePanel(dialog))
            {
                // Moves a side panel left only by the amount the keyboard would overrun the right
                // margin, and only if the panel has that much room on its left. For example, with
                // xMax 1400, a 500-wide keyboard and a 1920 screen, overflow is 1400+8+500-1904=4,
                // so the panel moves 4 pixels left.
                var overflow = dialog.xMax + Margin + size.x - (Screen.width - ScreenMargin);
                var room = dialog.xMin - ScreenMargin;
                return overflow > 0f && room >= overflow ? new Vector2(-overflow, 0f) : Vector2.zero;
            }
            if (Fits(Slot.BelowDialog, dialog, field, size) || Fits(Slot.AboveDialog, dialog, field, size)) { return Vector2.zero; }
            // The 32 equals both screen margins, so when the dialog plus keyboard is taller than
            // the usable height, no vertical move can help.
            if (dialog.height + Margin + size.y + 32f > Screen.height) { return Vector2.zero; }
            // down is the upward move that lifts a keyboard below the dialog onto the bottom
            // margin, and up is the downward move that brings a keyboard above it under the top
            // margin; the smaller one wins. For example, with yMin 300 and a keyboard 400 high,
            // down = 16-(300-8-400) = 124.
            var down = ScreenMargin - (dialog.yMin - Margin - size.y);
            var up = dialog.yMax + Margin + size.y - (Screen.height - ScreenMargin);
            return down <= up ? new Vector2(0f, down) : new Vector2(0f, -up);
        }

        private static Vector2 ShiftForField(Rect dialog, Rect field, Vector2 size)
        {
            if (IsLarge(dialog) || Fits(Slot.BelowFieldCorner, dialog, field, size)) { return Vector2.zero; }
            // Lifts the dialog until a keyboard under the field clears the bottom margin, unless
            // that would push the dialog's top off screen.
            var down = ScreenMargin - (field.yMin - Margin - size.y);
            return dialog.yMax + down <= Screen.height ? new Vector2(0f, down) : Vector2.zero;
        }

        private static Slot[] SlotsFor(Rect dialog, bool usable)
        {
            if (!usable) { return IsLarge(dialog) ? FieldSlots : CornerSlots; }
            return IsSidePanel(dialog) ? SideSlots : DialogSlots;
        }

        private static Slot Choose(Slot[] slots, Rect dialog, Rect field, Vector2 size)
        {
            foreach (var slot in slots)
            {
                if (Fits(slot, dialog, field, size)) { return slot; }
            }
            // The fallback may lie off screen vertically, and Place clamps its y afterwards.
            return Slot.BelowField;
        }

        private static bool Fits(Slot slot, Rect dialog, Rect field, Vector2 size)
        {
            var position = PositionOf(slot, dialog, field, size);
            return position.x >= ScreenMargin && position.y >= ScreenMargin &&
                position.x + size.x <= Screen.width - ScreenMargin && position.y + size.y <= Screen.height - ScreenMargin;
        }

        private static Vector2 PositionOf(Slot slot, Rect dialog, Rect field, Vector2 size)
        {
            switch (slot)
            {
                case Slot.BelowDialog: return Below(dialog, size);
                case Slot.AboveDialog: return Above(dialog, size);
                case Slot.BelowField: return Below(field, size);
                case Slot.AboveField: return Above(field, size);
                case Slot.BelowFieldCorner: return new Vector2(CornerX(field, size), field.yMin - Margin - size.y);
                case Slot.AboveFieldCorner: return new Vector2(CornerX(field, size), field.yMax + Margin);
                case Slot.RightOfDialog: return new Vector2(dialog.xMax + Margin, dialog.yMin);
                default: return new Vector2(dialog.xMin - Margin - size.x, dialog.yMin);
            }
        }

        private static Vector2 Below(Rect anchor, Vector2 size) { return new Vector2(CenterX(anchor, size), anchor.yMin - Margin - size.y); }
        private static Vector2 Above(Rect anchor, Vector2 size) { return new Vector2(CenterX(anchor, size), anchor.yMax + Margin); }
        /// <summary>
        /// Keeps the keyboard's left edge inside the margins. For example, with a 1920 screen and a
        /// 500-wide keyboard, x is held between 16 and 1404.
        /// </summary>
        private static float CornerX(Rect anchor, Vector2 size) { return Mathf.Clamp(anchor.xMin, ScreenMargin, Screen.width - ScreenMargin - size.x); }
        private static float CenterX(Rect anchor, Vector2 size) { return Mathf.Clamp(anchor.center.x - size.x / 2f, ScreenMargin, Screen.width - ScreenMargin - size.x); }
        private static Rect Translate(Rect rect, Vector2 offset) { return new Rect(rect.position + offset, rect.size); }

        private static bool IsUsable(Rect bounds)
        {
            var onScreen = bounds.xMin >= 0f && bounds.yMin >= 0f && bounds.xMax <= Screen.width && bounds.yMax <= Screen.height;
            return !IsLarge(bounds) && onScreen;
        }

        private static bool IsLarge(Rect bounds)
        {
            return bounds.width * bounds.height > Screen.width * Screen.height * LargeShare;
        }

        private static bool IsSidePanel(Rect bounds)
        {
            return bounds.height > Screen.height * SidePanelHeightShare && bounds.center.x < Screen.width * SidePanelCenterShare;
        }

        /// <summary>
        /// Place calls Restore before this, so the saved position is always the one from before the
        /// current move.
        /// </summary>
        private void Shift(RectTransform dialog, Vector2 offset)
        {
            _dialog = dialog;
            _originalPosition = dialog.position;
            dialog.position += _geometry.WorldOffset(dialog, offset);
        }

        private enum Slot { BelowDialog, AboveDialog, BelowField, AboveField, BelowFieldCorner, AboveFieldCorner, RightOfDialog, LeftOfDialog }
    }
}
