/*
 * Wraps a read-only, multiline, black text box as a console-style output area: WriteText appends
 * at the end, NewLine starts a new line with the current prompt, and Clear leaves only the prompt.
 * With Prompt "> ", calling WriteText("dir") and then NewLine shows "> dir" followed by a fresh ">
 * ".
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace UILibrary
{
    /// <summary>
    /// A console-like, read-only text area: each line starts with Prompt, WriteText adds to the current line.
    /// </summary>
    public class ShellControl : UserControl
    {
        private readonly TextBox shellTextBox = new TextBox
        {
            Multiline = true,
            ReadOnly = true,
            ScrollBars = ScrollBars.Vertical,
            Dock = DockStyle.Fill,
            BackColor = Color.Black,
            ForeColor = Color.White
        };

        private string prompt = string.Empty;

        public ShellControl()
        {
            Controls.Add(shellTextBox);
        }

        public string Prompt
        {
            get => prompt;
            set
            {
                // The text is replaced only while it is empty or holds nothing but the old prompt,
                // so changing the prompt never wipes written output, and lines already written
                // keep their old prompt.
                if (shellTextBox.TextLength == 0 || shellTextBox.Text == prompt)
                {
                    shellTextBox.Text = value;
                }
                // Null is stored as empty, so NewLine and Clear never add null.
                prompt = value ?? string.Empty;
            }
        }

        public Color ShellTextBackColor
        {
            get => shellTextBox.BackColor;
            set => shellTextBox.BackColor = value;
        }

        public Color ShellTextForeColor
        {
            get => shellTextBox.ForeColor;
            set => shellTextBox.ForeColor = value;
        }

        public Font ShellTextFont
        {
            get => shellTextBox.Font;
            set => shellTextBox.Font = value;
        }

        /// <summary>
        /// The text shown, prompts included.
        /// </summary>
        public override string Text
        {
            get => shellTextBox.Text;
            set => shellTextBox.Text = value;
        }

        public void WriteText(string text)
        {
            shellTextBox.AppendText(text);
        }

        public void NewLine()
        {
            shellTextBox.AppendText(Environment.NewLine + prompt);
        }

        public void Clear()
        {
            shellTextBox.Text = prompt;
        }
    }
}
