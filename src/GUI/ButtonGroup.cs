using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GalveRen.GUI
{
    /// <summary>
    /// Buttons of which at most one is selected, each standing for a value. A click selects its
    /// button and raises SelectionChanged; a selection set from code raises nothing.
    /// </summary>
    class ButtonGroup<T>
    {
        private Dictionary<Button, T> buttons = new Dictionary<Button, T>();
        private Button selected;

        public event EventHandler SelectionChanged;

        public void Add(Button button, T value)
        {
            buttons.Add(button, value);
            button.Click += (sender, e) =>
            {
                SelectedButton = button;
                if (SelectionChanged != null) SelectionChanged(this, EventArgs.Empty);
            };
            // A themed button takes its plain colours again when enabled, so the selection is shown anew.
            button.EnabledChanged += (sender, e) => show();
        }

        private void show()
        {
            foreach (Button b in buttons.Keys)
                if (b.Enabled)
                    b.BackColor = b == selected ? Style.AnabatGold : Style.AnabatCharcoal;
        }

        public bool HasSelection { get { return selected != null; } }

        public Button SelectedButton
        {
            get { return selected; }
            set
            {
                selected = value;
                show();
            }
        }

        /// <summary>
        /// The selected button's value, or default(T) with none selected. A value no button holds
        /// leaves none selected.
        /// </summary>
        public T SelectedValue
        {
            get { return selected == null ? default(T) : buttons[selected]; }
            set
            {
                Button found = null;
                foreach (var pair in buttons)
                    if (EqualityComparer<T>.Default.Equals(pair.Value, value)) found = pair.Key;
                SelectedButton = found;
            }
        }
    }
}
