// Stand-in for the maker's LR.Windows.Forms.Specialized library: ActionButton.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LR.Windows.Forms.Specialized
{
    /// <summary>
    /// A flat button that takes its hover colors while the mouse is over it, with an icon drawn
    /// left of its text.
    /// </summary>
    public class ActionButton : System.Windows.Forms.Button
    {
        private Icon m_icon;

        public ActionButton() {
            this.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        }

        public Icon Icon {
            get { return this.m_icon; }
            set { this.m_icon = value; this.Invalidate(); }
        }

        public Color NormalBackColor { get; set; }

        public Color NormalBorderColor { get; set; }

        public Color NormalForeColor { get; set; }

        public Color HoverBackColor { get; set; }

        public Color HoverBorderColor { get; set; }

        public Color HoverForeColor { get; set; }

        private void ApplyColors(bool hover) {
            this.BackColor = hover ? this.HoverBackColor : this.NormalBackColor;
            this.FlatAppearance.BorderColor = hover ? this.HoverBorderColor : this.NormalBorderColor;
            this.ForeColor = hover ? this.HoverForeColor : this.NormalForeColor;
        }

        protected override void OnCreateControl() {
            base.OnCreateControl();
            this.ApplyColors(false);
        }

        protected override void OnMouseEnter(EventArgs e) {
            this.ApplyColors(true);
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e) {
            this.ApplyColors(false);
            base.OnMouseLeave(e);
        }

        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            if (this.m_icon != null) {
                e.Graphics.DrawIcon(this.m_icon, new Rectangle(4, (this.Height - 16) / 2, 16, 16));
            }
        }
    }
}
