using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace GalveRen.GUI {
	/// <summary>
	/// Themed Radio Button following Anabat Colour Scheme
	/// </summary>
	class ThemedRadio : RadioButton {

		/// <summary>
		/// New Button
		/// </summary>
		public ThemedRadio()
			: base() {
			this.ForeColor = DefaultForeColor;
			this.Font = new Font("Verdana", 12);
		}

		/// <summary>
		/// Anabat Charcoal
		/// </summary>
		public static new Color DefaultForeColor { get { return Style.AnabatCharcoal; } }
	}

	/// <summary>
	/// Themed Button following Anabat Colour Scheme
	/// </summary>
	class ThemedButton : Button {

		/// <summary>
		/// New Button
		/// </summary>
		public ThemedButton()
			: base() {
			// Flat style lets the BackColor and ForeColor set here be drawn as given.
			this.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.BackColor = Style.AnabatCharcoal;
			this.ForeColor = Color.White;
			this.Font = new Font("Verdana", 10);

			//make flat when disabled
			this.EnabledChanged += new EventHandler(ThemedButton_EnabledChanged);
		}

		/// <summary>
		/// EnabledChanged fires only on a change, so the constructor sets the enabled colours up
		/// front. This handler sets both states, so toggling back restores them.
		/// </summary>
		void ThemedButton_EnabledChanged(object sender, EventArgs e) {
			if (this.Enabled) {
				this.BackColor = Style.AnabatCharcoal;
				this.ForeColor = System.Drawing.Color.White;
			} else {
				this.BackColor = Style.AnabatLightGrey;
				this.ForeColor = Style.AnabatSilver;
			}
		}
	}

	/// <summary>
	/// Themed Label following Anabat Colour Scheme
	/// </summary>
	class ThemedLabel : Label {

		/// <summary>
		/// Create a new ThemedLabel
		/// </summary>
		public ThemedLabel()
			: base() {
			this.ForeColor = DefaultForeColor;
			this.Font = new Font("Verdana", 12);
		}

		/// <summary>
		/// Anabat Charcoal
		/// </summary>
		public static new Color DefaultForeColor { get { return Style.AnabatCharcoal; } }
	}

	/// <summary>
	/// Themed TextBox following the colour scheme
	/// </summary>
	class ThemedTextBox : TextBox {

		/// <summary>
		/// Create a new ThemedTextBox
		/// </summary>
		public ThemedTextBox()
			: base() {
			this.ForeColor = DefaultForeColor;
			this.Font = new Font("Verdana", 10);
		}

		/// <summary>
		/// Charcoal
		/// </summary>
		public static new Color DefaultForeColor { get { return Style.AnabatCharcoal; } }
	}

	/// <summary>
	/// Button of the main window's menu; frmMain sets its look, and paints the highlight beside the
	/// selected one.
	/// </summary>
	class MenuButton : Button {
	}

	/// <summary>
	/// A Group of Controls that will be highlighted in the control highlight scheme
	/// </summary>
	class HighlightGroup : List<Control> {

		/// <summary>
		/// Is the highlight group enabled
		/// </summary>
		public bool Enabled { get; set; }

		/// <summary>
		/// Highlight Colour
		/// </summary>
		public Color Colour { get; set; }

		/// <summary>
		/// Minimum Width
		/// </summary>
		public int MinWidth { get; set; }

		/// <summary>
		/// Add controls to the group
		/// </summary>
		public void AddRange(params Control[] controls) {
			base.AddRange(controls);
		}

		/// <summary>
		/// Calculates the total size of the group
		/// </summary>
		public Rectangle HighlightRect {
			// Only visible controls count. If none are visible, the result is an empty rectangle
			// widened to MinWidth and inflated, e.g. MinWidth 0 gives (-5, -5, 10, 10).
			get {
				//check there are at least 1
				if (this.Count < 1) { return new Rectangle(); }

				//For any more, enumerate to get the greater bounds
				bool first = true;
				Rectangle r = new Rectangle();
				for (int i = 0; i < this.Count; i++) {
					if (this[i].Visible) {
						Rectangle t = new Rectangle(this[i].Location, this[i].Size);
						if (first) {
							r = t;
							first = false;
						} else {
							if (t.X < r.X) { r.Width += r.X - t.X; r.X = t.X; }
							if (t.Y < r.Y) { r.Height += r.Y - t.Y; r.Y = t.Y; }
							if (t.Bottom > r.Bottom) { r.Height = t.Bottom - r.Y; }
							if (t.Right > r.Right) { r.Width = t.Right - r.X; }
						}
					}
				}

				//set minimum width
				if (r.Width < this.MinWidth) { r.Width = this.MinWidth; }

				//expand a bit extra around edges
				r.Inflate(5, 5);
				// Example: controls at (10,10) 100x20 and (10,40) 50x20 combine to (10,10) 100x50,
				// then inflate to (5,5) 110x60. MinWidth is applied before inflating, so the final
				// width is at least MinWidth + 10.
				return r;
			}
		}

		/// <summary>
		/// Do the highlight
		/// </summary>
		public void DoHighlight(Graphics g, Color back) {
			//highlight...
			if (this.Enabled) {
				Rectangle r = this.HighlightRect;
				using (Brush b = new SolidBrush(this.Colour)) { g.FillRectangle(b, r); }
			}

			//handle labels manually
			foreach (Control c in this) {
				// Labels paint their own BackColor over the filled rectangle, so they take the
				// highlight colour to blend in. When the group is disabled they are reset to the
				// caller's background. Other control types are left unchanged.
				if (c is Label) {
					c.BackColor = this.Enabled ? this.Colour : back;
				}
			}
		}
	}

	/// <summary>
	/// GalveRen Style Class. Contains colours, backgrounds etc
	/// </summary>
	class Style {

		/// <summary>
		/// Anabat Gold/Orange from Logo
		/// </summary>
		public readonly static Color AnabatGold = Color.FromArgb(204, 138, 0);

		/// <summary>
		/// Anabat Yellow from Logo
		/// </summary>
		public readonly static Color AnabatYellow = Color.FromArgb(255, 205, 0);

		/// <summary>
		/// Anabat Dark Grey from Logo
		/// </summary>
		public readonly static Color AnabatCharcoal = Color.FromArgb(83, 86, 90);

		/// <summary>
		/// Anabat Silver from Logo
		/// </summary>
		public readonly static Color AnabatSilver = Color.FromArgb(151, 153, 155);

		/// <summary>
		/// Anabat Light Grey from Logo
		/// </summary>
		public readonly static Color AnabatLightGrey = Color.FromArgb(217, 217, 214);

		/// <summary>
		/// Green Background Colour
		/// </summary>
		public readonly static Color GreenTintBackground = Color.FromArgb(199, 255, 194);

		/// <summary>
		/// Orange Background Colour
		/// </summary>
		public readonly static Color OrangeTintBackground = Color.FromArgb(255, 217, 173);

		/// <summary>
		/// Red background colour
		/// </summary>
		public readonly static Color RedTintBackground = Color.FromArgb(245, 184, 179);
	}
}
