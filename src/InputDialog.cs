/*
 * Builds a modal text-entry dialog, shows it and writes the edited text back through the ref
 * parameter. The OK and Cancel buttons each carry a DialogResult and are also wired to static
 * click handlers that set that result on the parent form and close it. The caller uses the
 * returned result to decide whether to keep the value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Jingle.Controls;

public static class InputDialog
{


	public static DialogResult ShowInputDialog(string title, string prompt, ref string value)
	{

		Form form = new Form();
		Label label;
		TextBox textBox;
		DialogButton okButton, cancelButton;
		label = new Label();
		textBox = new TextBox();
		okButton = new DialogButton();
		cancelButton = new DialogButton();
		okButton.Click += new System.EventHandler(OkButton_Click);
		cancelButton.Click += new System.EventHandler(CancelButton_Click);


		form.Text = title;
		form.BackColor = Color.FromArgb(64, 64, 64);
		form.ForeColor = Color.White;
		label.Text = prompt;
		textBox.Text = value;
		okButton.Text = StringTable.oh(-2068248110);
		okButton.ForeColor = Color.White;
		okButton.SetRoundedCorners(Corners.All);
		okButton.SetCornerRadius(15);
		cancelButton.Text = StringTable.oh(-2068248117);
		cancelButton.ForeColor = Color.White;
		cancelButton.SetRoundedCorners(Corners.All);
		cancelButton.SetCornerRadius(15);

		okButton.DialogResult = DialogResult.OK;
		cancelButton.DialogResult = DialogResult.Cancel;

		label.SetBounds(9, 18, 372, 13);
		textBox.SetBounds(12, 36, 372, 20);
		okButton.SetBounds(175, 72, 100, 38);
		cancelButton.SetBounds(282, 72, 100, 38);

		label.AutoSize = true;
		textBox.Anchor |= AnchorStyles.Right;
		okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;


		// Set before the controls are added, so the width change below moves the right-anchored
		// buttons and stretches the text box.
		form.ClientSize = new Size(396, 125);
		form.Controls.AddRange(new Control[] { label, textBox, okButton, cancelButton });
		// Width is at least 300 and 10 pixels past the auto-sized label, so a label ending at 400
		// gives 410.
		form.ClientSize = new Size(Math.Max(300, label.Right + 10), form.ClientSize.Height);
		form.FormBorderStyle = FormBorderStyle.FixedDialog;
		form.StartPosition = FormStartPosition.CenterParent;
		form.MinimizeBox = false;
		form.MaximizeBox = false;
		form.AcceptButton = okButton;
		form.CancelButton = cancelButton;

		DialogResult result = form.ShowDialog();
		// Copied even after Cancel, so callers must check the result.
		value = textBox.Text;
		form.Dispose();
		return result;
	}

	private static void CancelButton_Click(object sender, EventArgs e)
	{
		// Expects the button to sit directly on the form, as ShowInputDialog places it.
		Form owner = (sender as DialogButton).Parent as Form;
		owner.DialogResult = DialogResult.Cancel;
		owner.Close();
	}

	private static void OkButton_Click(object sender, EventArgs e)
	{
		Form owner = (sender as DialogButton).Parent as Form;
		owner.DialogResult = DialogResult.OK;
		owner.Close();
	}


}
