/*
 * Shows a gamepad hint on one text field and lets a pad button open that field for typing. Each
 * Update reads the field list again and picks a target: the field the event system has selected,
 * or else the first field. It then refreshes every field's hint and, on a press of the configured
 * button, selects the target and activates it.
 */
using System.Collections.Generic;
using GUIFramework;
using MellaLix.Infrastructure;
using UnityEngine;
using UnityEngine.EventSystems;

namespace MellaLix.Features
{
    public sealed class FieldFocusFeature : IFeature
    {
        private readonly IFieldSource _source;
        private readonly string _button;
        private readonly IFocusedField _focus;
        private readonly IPadInput _pad;
        private readonly IFocusHint _hint;

        public FieldFocusFeature(IFieldSource source, string button,
            IFocusedField focus, IPadInput pad, IFocusHint hint)
        {
            _source = source;
            _button = button;
            _focus = focus;
            _pad = pad;
            _hint = hint;
        }

        public void Enable() { }

        public void Update()
        {
            IReadOnlyList<GuiInputField> fields = _source.Fields;
            if (fields.Count == 0)
                return;

            // Target is only reached with a non-empty list, which the early return guarantees, so
            // fields[0] always exists.
            GuiInputField target = Target(fields);
            bool active = _focus.Current != null;
            // Every field gets a Show call, so hints on the other fields are turned off. The
            // target's hint shows only while no field is focused, the target is interactable and
            // the pad is active.
            foreach (GuiInputField field in fields)
                _hint.Show(field.transform as RectTransform, _button,
                    field == target && !active && field.interactable && _pad.IsActive);

            bool ready = target.isActiveAndEnabled && target.interactable;
            if (!active && ready && _pad.Pressed(_button))
            {
                target.Select();
                target.ActivateInputField();
            }
        }

        public void Disable() { }

        private static GuiInputField Target(IReadOnlyList<GuiInputField> fields)
        {
            EventSystem system = EventSystem.current;
            GameObject selected = system != null ? system.currentSelectedGameObject : null;
            foreach (GuiInputField field in fields)
            {
                if (field.gameObject == selected)
                    return field;
            }
            return fields[0];
        }
    }
}
