// Stand-in for the syntax-highlighting editor control: a plain-text RichTextBox that loads, saves, undoes, redoes and finds.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using QWhale.Syntax;

namespace QWhale.Editor
{
    public class TextSource
    {
        private readonly SyntaxEdit editor;

        internal TextSource(SyntaxEdit editor)
        {
            this.editor = editor;
        }

        public void Undo()
        {
            editor.Undo();
        }

        public void Redo()
        {
            editor.Redo();
        }
    }

    public class SyntaxEdit : RichTextBox
    {
        private SearchDialog dialog;
        private readonly Stack<string> undo = new Stack<string>();
        private readonly Stack<string> redo = new Stack<string>();
        private string last = "";

        public SyntaxEdit()
        {
            AcceptsTab = true;
            WordWrap = false;
            DetectUrls = false;
            HideSelection = false;
            ScrollBars = RichTextBoxScrollBars.Both;
            Font = new Font(FontFamily.GenericMonospace, 9f);
            Source = new TextSource(this);
        }

        public TextSource Source { get; }
        public XmlParser Lexer { get; set; }

        // The last text searched for, shared by the find dialog and any quick-find box.
        public string SearchText { get; set; } = "";

        /// <summary>
        /// LoadFile and SaveFile hide the RichTextBox methods, which by default read and write RTF.
        /// These treat the file as plain text. Because they hide rather than override, a call
        /// through a RichTextBox reference still runs the RTF version.
        /// </summary>
        public new void LoadFile(string path)
        {
            Text = File.ReadAllText(path);
            undo.Clear();
            redo.Clear();
        }

        // Undo keeps whole-text snapshots: Mono's own undo drops characters when a selection is
        // replaced.
        protected override void OnTextChanged(EventArgs e)
        {
            if (Text != last)
            {
                undo.Push(last);
                redo.Clear();
                last = Text;
            }
            base.OnTextChanged(e);
        }

        public new void Undo()
        {
            Step(undo, redo);
        }

        public new void Redo()
        {
            Step(redo, undo);
        }

        private void Step(Stack<string> from, Stack<string> to)
        {
            if (from.Count > 0)
            {
                to.Push(last);
                last = from.Pop();
                Text = last;
            }
        }

        public new void SaveFile(string path)
        {
            File.WriteAllText(path, Text);
        }

        public bool FindNext(string text)
        {
            return FindNext(text, false);
        }

        // Selects the next match after the selection, wrapping to the top; false when there is none.
        public bool FindNext(string text, bool matchCase)
        {
            SearchText = text;
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }
            StringComparison mode = matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            string all = Text;
            int index = all.IndexOf(text, Math.Min(all.Length, SelectionStart + SelectionLength), mode);
            if (index < 0)
            {
                index = all.IndexOf(text, mode);
            }
            if (index < 0)
            {
                return false;
            }
            Select(index, text.Length);
            ScrollToCaret();
            return true;
        }

        public void DisplaySearchDialog()
        {
            if (dialog == null || dialog.IsDisposed)
            {
                dialog = new SearchDialog(this);
            }
            if (dialog.Visible)
            {
                dialog.Activate();
            }
            else
            {
                dialog.Show(FindForm());
            }
        }
    }

    internal class SearchDialog : Form
    {
        public SearchDialog(SyntaxEdit editor)
        {
            Text = "Find";
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(340, 70);
            ShowInTaskbar = false;
            TextBox box = new TextBox { Location = new Point(8, 10), Width = 230, Text = editor.SearchText };
            CheckBox matchCase = new CheckBox { Location = new Point(8, 38), Width = 150, Text = "Match case" };
            Button find = new Button { Location = new Point(250, 8), Width = 80, Text = "Find Next" };
            Button close = new Button { Location = new Point(250, 38), Width = 80, Text = "Close" };
            find.Click += (s, e) =>
            {
                if (!editor.FindNext(box.Text, matchCase.Checked))
                {
                    MessageBox.Show(this, "\"" + box.Text + "\" was not found.", "Find");
                }
            };
            close.Click += (s, e) => Close();
            Controls.AddRange(new Control[] { box, matchCase, find, close });
            AcceptButton = find;
            CancelButton = close;
        }
    }
}

namespace QWhale.Syntax
{
    // Names the XML language for SyntaxEdit.Lexer; the stand-in editor shows plain text.
    public class XmlParser
    {
    }
}
