/*
 * Lets the user pick one of five EntityLinkRelationType values from a row of 16-pixel picture
 * boxes, by left click or arrow keys. Value stores the choice and ShowValue draws it: the box for
 * the chosen value gets its own image and the other outer boxes show the neutral one. User input
 * sets Value and then raises ValueChanged, while setting Value from code only redraws. The control
 * itself takes focus, shown by a focus rectangle painted in OnPaintBackground.
 */
using System;
using System.Windows.Forms;

using ZenlaNia.Controls;
using ZenlaNia.Drawing;
using ZenlaNia.Citavi.Shell;
using System.ComponentModel;

namespace ZenlaNia.Citavi.Shell.Controls.Editors
{
    public class RelationTypeEditor : UserControl
    {
        #region Variables

        /// <summary>
        /// Backing field; write it through Value so the images follow.
        /// </summary>
        private EntityLinkRelationType _value;
        /// <summary>
        /// Five boxes, laid out left to right by InitializeComponent as Positive, SomewhatPositive,
        /// Neutral, SomewhatNegative, Negative.
        /// </summary>
        private System.Windows.Forms.PictureBox boxNeutral;
        private System.Windows.Forms.PictureBox boxSomewhatNegative;
        private System.Windows.Forms.PictureBox boxNegative;
        private System.Windows.Forms.PictureBox boxSomewhatPositive;
        private System.Windows.Forms.PictureBox boxPositive;

        #endregion

        #region Overrides

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            // Redraws so OnPaintBackground adds the focus rectangle; OnLeave does the same to
            // remove it.
            this.Invalidate();
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            this.Invalidate();
        }

        protected override void OnLoad(EventArgs e)
        {
            boxNeutral.Cursor = KnownCursors.Hand;
            boxSomewhatNegative.Cursor = KnownCursors.Hand;
            boxNegative.Cursor = KnownCursors.Hand;
            boxSomewhatPositive.Cursor = KnownCursors.Hand;
            boxPositive.Cursor = KnownCursors.Hand;
            // The neutral box's image is set only here; ShowValue never changes it.
            boxNeutral.Image = Properties.Resources.EntityLinkRelationTypeNeutral;
            base.OnLoad(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Keys already handled elsewhere only reach the base handlers and never change Value.
            if (e.Handled)
            {
                base.OnKeyDown(e);
                return;
            }

            switch (e.KeyCode)
            {
                case Keys.Down:
                case Keys.Left:
                    e.Handled = true;
                    // The integer value is clamped to -2..2. Example: at 1, Down gives 2; at 2 it
                    // stays 2 and the setter returns early, yet ValueChanged is still raised. Up
                    // and Right step the other way, down to -2.
                    Value = (EntityLinkRelationType)Math.Min(2, (int)Value + 1);
                    OnValueChanged();
                    break;

                case Keys.Up:
                case Keys.Right:
                    e.Handled = true;
                    Value = (EntityLinkRelationType)Math.Max(-2, (int)Value - 1);
                    OnValueChanged();
                    break;
            }
            base.OnKeyDown(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Clicking the control itself gives it focus without changing Value.
            if (CanSelect) this.Select();
            base.OnMouseDown(e);
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            try
            {
                base.OnPaintBackground(e);
                // Width and height minus one keep the right and bottom edges inside the client
                // area.
                if (this.Focused) ControlPaint.DrawFocusRectangle(e.Graphics, new System.Drawing.Rectangle(0, 0, this.ClientRectangle.Width - 1, this.ClientRectangle.Height - 1));
            }
            catch (InvalidOperationException ex)
            {
                // A failed paint is reported as a handled exception and not rethrown.
                ApplicationInsights.Telemetry.TrackException(ex, ApplicationInsights.SeverityLevel.Error, ApplicationInsights.ExceptionFlow.Handled);
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Subscribers hear every user choice, even one equal to the current value.
        /// </summary>
        public event EventHandler ValueChanged;
        /// <summary>
        /// Raised by the mouse and arrow-key handlers, not by the Value setter.
        /// </summary>
        protected virtual void OnValueChanged()
        {
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Constructors

        private System.ComponentModel.IContainer components = null;

        public RelationTypeEditor()
        {
            InitializeComponent();
            // Draws the initial state without going through Value, so _value keeps its field
            // default and nothing is validated here.
            ShowValue(EntityLinkRelationType.Neutral);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the current value. 
        /// </summary>
        /// <exception cref="ArgumentOutOfRangeException">The specified value is not defined in <see cref="EntityLinkRelationType"/>.</exception>
        [DefaultValue(typeof(EntityLinkRelationType), "Neutral")]
        public EntityLinkRelationType Value
        {
            get
            {
                return this._value;
            }
            set
            {
                // Equal values return before validation and redraw; undefined values throw and
                // leave _value as it was.
                if (value == this._value) return;
                if (!Enum.IsDefined(typeof(EntityLinkRelationType), value)) throw new ArgumentOutOfRangeException("Value is not defined in EntityLinkRelationType enum.");
                this._value = value;
                this.ShowValue(value);
            }
        }
        #endregion

        /// <summary>
        /// Marking the arrows as input keys lets them reach OnKeyDown instead of moving focus to
        /// another control.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Up:
                case Keys.Down:
                    return true;

                default:
                    return base.IsInputKey(keyData);
            }
        }

        #region Methods

        #region Private

        /// <summary>
        /// Each value lights only its own box and sets the other three outer boxes to the neutral
        /// image; the neutral box itself is not touched. Called from the constructor and the Value
        /// setter.
        /// </summary>
        private void ShowValue(EntityLinkRelationType value)
        {
            switch (value)
            {
                case EntityLinkRelationType.Positive:
                    boxPositive.Image = Properties.Resources.EntityLinkRelationTypePositive;
                    boxSomewhatPositive.Image = Properties.Resources.EntityLinkRelationTypeNeutral;
                    boxSomewhatNegative.Image = Properties.Resources.EntityLinkRelationTypeNeutral;
                    boxNegative.Image = Properties.Resources.EntityLinkRelationTypeNeutral;
                    break;

                case EntityLinkRelationType.SomewhatPositive:
                    boxPositive.Image = Properties.Resources.EntityLinkRelationTypeNeutral;
                    boxSomewhatPositive.Image = Properties.Resources.EntityLinkRelationTypeSomewhatPositive;
                    boxSomewhatNegative.Image = Properties.Resources.EntityLinkRelationTypeNeutral;
                    boxNegative.Image = Properties.Resources.EntityLinkRelationTypeNeutral;
                    break;

                case EntityLinkRelationType.Neutral:
                    boxPositive.Image = Properties.Resources.EntityLinkRelationTypeNeutral;
                    boxSomewhatPositive.Image = Properties.Resources.EntityLinkRelationTypeNeutral;
                    boxSomewhatNegative.Image = Properties.Resources.EntityLinkRelationTypeNeutral;
                    boxNegative.Image = Properties.Resources.EntityLinkRelationTypeNeutral;
                    break;

                case EntityLinkRelationType.SomewhatNegative:
                    boxPositive.Image = Properties.Resources.EntityLinkRelationTypeNeutral;
                    boxSomewhatPositive.Image = Properties.Resources.EntityLinkRelationTypeNeutral;
                    boxSomewhatNegative.Image = Properties.Resources.EntityLinkRelationTypeSomewhatNegative;
                    boxNegative.Image = Properties.Resources.EntityLinkRelationTypeNeutral;
                    break;

                case EntityLinkRelationType.Negative:
                    boxPositive.Image = Properties.Resources.EntityLinkRelationTypeNeutral;
                    boxSomewhatPositive.Image = Properties.Resources.EntityLinkRelationTypeNeutral;
                    boxSomewhatNegative.Image = Properties.Resources.EntityLinkRelationTypeNeutral;
                    boxNegative.Image = Properties.Resources.EntityLinkRelationTypeNegative;
                    break;
            }
        }

        private void box_KeyDown(object sender, KeyEventArgs e)
        {
            // Because Handled is set first, OnKeyDown takes its early branch: the key is passed to
            // the base handlers but does not change Value.
            e.Handled = true;
            this.OnKeyDown(e);
        }

        private void boxPositive_MouseDown(object sender, MouseEventArgs e)
        {
            // Any button focuses the control, but only the left one picks Positive; the other four
            // box handlers follow the same pattern.
            if (CanSelect) this.Select();
            if (e.Button == MouseButtons.Left)
            {
                this.Value = EntityLinkRelationType.Positive;
                this.OnValueChanged();
            }
        }

        private void boxSomewhatPositive_MouseDown(object sender, MouseEventArgs e)
        {
            if (CanSelect) this.Select();
            if (e.Button == MouseButtons.Left)
            {
                this.Value = EntityLinkRelationType.SomewhatPositive;
                this.OnValueChanged();
            }
        }

        private void boxNeutral_MouseDown(object sender, MouseEventArgs e)
        {
            if (CanSelect) this.Select();
            if (e.Button == MouseButtons.Left)
            {
                this.Value = EntityLinkRelationType.Neutral;
                this.OnValueChanged();
            }
        }

        private void boxSomewhatNegative_MouseDown(object sender, MouseEventArgs e)
        {
            if (CanSelect) this.Select();
            if (e.Button == MouseButtons.Left)
            {
                this.Value = EntityLinkRelationType.SomewhatNegative;
                this.OnValueChanged();
            }
        }

        private void boxNegative_MouseDown(object sender, MouseEventArgs e)
        {
            if (CanSelect) this.Select();
            if (e.Button == MouseButtons.Left)
            {
                this.Value = EntityLinkRelationType.Negative;
                this.OnValueChanged();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
                // Dropping subscribers releases the references this control holds to them.
                ValueChanged = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: five 16 by 16 zoomed boxes at y 1 and x 1, 18, 35, 52 and 69 in an 86
        /// by 18 control. The boxes have TabStop off and route KeyDown to box_KeyDown and MouseDown
        /// to their own handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.boxNeutral = new System.Windows.Forms.PictureBox();
            this.boxSomewhatNegative = new System.Windows.Forms.PictureBox();
            this.boxNegative = new System.Windows.Forms.PictureBox();
            this.boxSomewhatPositive = new System.Windows.Forms.PictureBox();
            this.boxPositive = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.boxNeutral)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.boxSomewhatNegative)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.boxNegative)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.boxSomewhatPositive)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.boxPositive)).BeginInit();
            this.SuspendLayout();
            // 
            // boxNeutral
            // 
            this.boxNeutral.Cursor = System.Windows.Forms.Cursors.Hand;
            this.boxNeutral.Location = new System.Drawing.Point(35, 1);
            this.boxNeutral.Margin = new System.Windows.Forms.Padding(0);
            this.boxNeutral.Name = "boxNeutral";
            this.boxNeutral.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.boxNeutral.Size = new System.Drawing.Size(16, 16);
            this.boxNeutral.TabIndex = 0;
            this.boxNeutral.TabStop = false;
            this.boxNeutral.KeyDown += new System.Windows.Forms.KeyEventHandler(this.box_KeyDown);
            this.boxNeutral.MouseDown += new System.Windows.Forms.MouseEventHandler(this.boxNeutral_MouseDown);
            // 
            // boxSomewhatNegative
            // 
            this.boxSomewhatNegative.Cursor = System.Windows.Forms.Cursors.Hand;
            this.boxSomewhatNegative.Location = new System.Drawing.Point(52, 1);
            this.boxSomewhatNegative.Margin = new System.Windows.Forms.Padding(0);
            this.boxSomewhatNegative.Name = "boxSomewhatNegative";
            this.boxSomewhatNegative.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.boxSomewhatNegative.Size = new System.Drawing.Size(16, 16);
            this.boxSomewhatNegative.TabIndex = 0;
            this.boxSomewhatNegative.TabStop = false;
            this.boxSomewhatNegative.KeyDown += new System.Windows.Forms.KeyEventHandler(this.box_KeyDown);
            this.boxSomewhatNegative.MouseDown += new System.Windows.Forms.MouseEventHandler(this.boxSomewhatNegative_MouseDown);
            // 
            // boxNegative
            // 
            this.boxNegative.Cursor = System.Windows.Forms.Cursors.Hand;
            this.boxNegative.Location = new System.Drawing.Point(69, 1);
            this.boxNegative.Margin = new System.Windows.Forms.Padding(0);
            this.boxNegative.Name = "boxNegative";
            this.boxNegative.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.boxNegative.Size = new System.Drawing.Size(16, 16);
            this.boxNegative.TabIndex = 0;
            this.boxNegative.TabStop = false;
            this.boxNegative.KeyDown += new System.Windows.Forms.KeyEventHandler(this.box_KeyDown);
            this.boxNegative.MouseDown += new System.Windows.Forms.MouseEventHandler(this.boxNegative_MouseDown);
            // 
            // boxSomewhatPositive
            // 
            this.boxSomewhatPositive.Cursor = System.Windows.Forms.Cursors.Hand;
            this.boxSomewhatPositive.Location = new System.Drawing.Point(18, 1);
            this.boxSomewhatPositive.Margin = new System.Windows.Forms.Padding(0);
            this.boxSomewhatPositive.Name = "boxSomewhatPositive";
            this.boxSomewhatPositive.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.boxSomewhatPositive.Size = new System.Drawing.Size(16, 16);
            this.boxSomewhatPositive.TabIndex = 0;
            this.boxSomewhatPositive.TabStop = false;
            this.boxSomewhatPositive.KeyDown += new System.Windows.Forms.KeyEventHandler(this.box_KeyDown);
            this.boxSomewhatPositive.MouseDown += new System.Windows.Forms.MouseEventHandler(this.boxSomewhatPositive_MouseDown);
            // 
            // boxPositive
            // 
            this.boxPositive.Cursor = System.Windows.Forms.Cursors.Hand;
            this.boxPositive.Location = new System.Drawing.Point(1, 1);
            this.boxPositive.Margin = new System.Windows.Forms.Padding(0);
            this.boxPositive.Name = "boxPositive";
            this.boxPositive.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.boxPositive.Size = new System.Drawing.Size(16, 16);
            this.boxPositive.TabIndex = 1;
            this.boxPositive.TabStop = false;
            this.boxPositive.KeyDown += new System.Windows.Forms.KeyEventHandler(this.box_KeyDown);
            this.boxPositive.MouseDown += new System.Windows.Forms.MouseEventHandler(this.boxPositive_MouseDown);
            // 
            // RelationTypeEditor
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.boxPositive);
            this.Controls.Add(this.boxNegative);
            this.Controls.Add(this.boxSomewhatNegative);
            this.Controls.Add(this.boxNeutral);
            this.Controls.Add(this.boxSomewhatPositive);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "RelationTypeEditor";
            this.Size = new System.Drawing.Size(86, 18);
            ((System.ComponentModel.ISupportInitialize)(this.boxNeutral)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.boxSomewhatNegative)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.boxNegative)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.boxSomewhatPositive)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.boxPositive)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion Private
        #endregion
    }
}
