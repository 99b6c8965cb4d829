/*
 * Copies the text of an HsSecureTextBox into the Password attached property declared by
 * HsSecureTextBoxHelper. Each TextChanged writes the box's Value into that property, and attach
 * and detach add and remove the same handler.
 */
using System.Windows.Interactivity;
using HSUCF.WPF.Controls;
using System;

namespace Prironor.CustomControls.Extend
{
    public class HsSecureTextBoxBehavior : Behavior<HsSecureTextBox>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            this.AssociatedObject.TextChanged += new EventHandler(AssociatedObject_TextChanged);
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            this.AssociatedObject.TextChanged -= new EventHandler(AssociatedObject_TextChanged);
        }

        private void AssociatedObject_TextChanged(object sender, EventArgs e)
        {
            var passwordBox = sender as HsSecureTextBox;
            if (passwordBox != null)
            {
                // Value is read fresh on each change, so the property holds the text as of the
                // latest edit.
                HsSecureTextBoxHelper.SetPassword(passwordBox, passwordBox.Value);
            }
        }
    }
}
