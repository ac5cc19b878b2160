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
        private Color[] m_normal = { SystemColors.Control, SystemColors.ControlDark, SystemColors.ControlText };
        private Color[] m_hover = { SystemColors.Control, SystemColors.ControlDark, SystemColors.ControlText };
        private bool m_over;

        public ActionButton() {
            this.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        }

        public Icon Icon {
            get { return this.m_icon; }
            set { this.m_icon = value; this.Invalidate(); }
        }

        public Color NormalBackColor {
            get { return this.m_normal[0]; }
            set { this.m_normal[0] = value; this.ApplyColors(); }
        }

        public Color NormalBorderColor {
            get { return this.m_normal[1]; }
            set { this.m_normal[1] = value; this.ApplyColors(); }
        }

        public Color NormalForeColor {
            get { return this.m_normal[2]; }
            set { this.m_normal[2] = value; this.ApplyColors(); }
        }

        public Color HoverBackColor {
            get { return this.m_hover[0]; }
            set { this.m_hover[0] = value; this.ApplyColors(); }
        }

        public Color HoverBorderColor {
            get { return this.m_hover[1]; }
            set { this.m_hover[1] = value; this.ApplyColors(); }
        }

        public Color HoverForeColor {
            get { return this.m_hover[2]; }
            set { this.m_hover[2] = value; this.ApplyColors(); }
        }

        private void ApplyColors() {
            Color[] colors = this.m_over ? this.m_hover : this.m_normal;
            this.BackColor = colors[0];
            this.FlatAppearance.BorderColor = colors[1];
            this.ForeColor = colors[2];
        }

        protected override void OnMouseEnter(EventArgs e) {
            this.m_over = true;
            this.ApplyColors();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e) {
            this.m_over = false;
            this.ApplyColors();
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
