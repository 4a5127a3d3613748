/*
 * Drives the main window through its real controls: it finds them by name, clicks buttons and
 * reads back boxes and lists. Dialogs that a click opens are answered by a Windows Forms timer
 * whose ticks run on the UI thread while the dialog is up. AnswerDialogs must therefore be started
 * before the click, since only its ticks close those dialogs. The tests cover the window's start
 * state, loading a file, converting between chosen languages and saving the right-hand box.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

// Forms created in parallel crash Mono's Windows Forms.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ProgrammingLanguagesConverter
{
    public class FormTests
    {
        /// <summary>
        /// Searching all nested children, Single fails the test if the name matches no control or
        /// more than one.
        /// </summary>
        private static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        [Fact]
        public void StartShowsWindowWithBoxesListsAndButtons()
        {
            // The using block disposes the form even when an assertion throws, so no window
            // survives into the next test.
            using (var form = new Form1())
            {
                form.Show();
                // Pending window messages from Show are handled before the checks read control
                // state.
                Application.DoEvents();

                Assert.Equal("PBC Migrator", form.Text);
                Assert.NotNull(form.Icon);
                Assert.NotNull(Find<Button>(form, "ConvertionButton").Image);
                Assert.Equal("Загрузить", Find<Button>(form, "loadSourceFileButton").Text);
                Assert.Equal("Сохранить", Find<Button>(form, "saveToFileButton").Text);
                Assert.True(Find<RichTextBox>(form, "sourceFileRichTextBox").Visible);
                Assert.True(Find<RichTextBox>(form, "convertedFileRichTextBox").Visible);
                foreach (var name in new[] { "sourceTypeComboBox", "convertionTypeComboBox" })
                {
                    var list = Find<ComboBox>(form, name);
                    // Both lists must hold the same three languages in this order and start on C.
                    Assert.Equal(new object[] { "C", "Pascal", "Basic" }, list.Items.Cast<object>());
                    Assert.Equal("C", list.SelectedItem);
                }
            }
        }

        // Answers the dialogs that the next click opens, as a user does: a file dialog gets the
        // path typed into its name box and its Open or Save button pressed, a message box its OK.
        // Collects what they showed: the name the file dialog suggested, then the message.
        private static List<string> AnswerDialogs(int count, string path)
        {
            // The list is returned at once and only filled by later ticks, so callers read it
            // after the click that opened the dialogs has returned.
            var shown = new List<string>();
            // This is the System.Windows.Forms timer, so Tick runs on the UI thread and may touch
            // the dialog's controls directly.
            var timer = new Timer { Interval = 500 };
            timer.Tick += (sender, e) =>
            {
                // The most recently opened form is taken as the dialog to answer; a tick that
                // finds neither a focused name box nor a message box does nothing and waits for
                // the next tick.
                Form dialog = Application.OpenForms.Cast<Form>().Last();
                var name = dialog.Controls.OfType<ComboBox>().FirstOrDefault(c => c.Focused);
                if (name != null)
                {
                    shown.Add(name.Text);
                    name.Text = path;
                    // Buttons are matched by their English captions, Open or Save.
                    dialog.Controls.OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
                }
                else if (dialog.GetType().Name == "MessageBoxForm")
                {
                    // Mono's message box keeps its text in this field.
                    shown.Add((string)dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog));
                    // Single fails unless the message box has exactly one button.
                    dialog.Controls.OfType<Button>().Single().PerformClick();
                }
                // Disposing stops the timer once the expected number of dialogs has been answered,
                // so later clicks' dialogs are left alone.
                if (shown.Count == count)
                    timer.Dispose();
            };
            timer.Start();
            return shown;
        }

        private static bool IsBold(RichTextBox box, string word)
        {
            // Selects the first occurrence of the text, then reads the font of that selection.
            box.Select(box.Text.IndexOf(word), word.Length);
            return box.SelectionFont.Bold;
        }

        /// <summary>
        /// Ends with a newline; the load test compares the box text to this string exactly.
        /// </summary>
        private const string PascalProgram = "program test;\nvar\n  a: integer;\nbegin\n  a := 1;\nend.\n";

        // Writes PascalProgram to a file of this name and loads it through the Load button.
        private static void LoadFile(Form1 form, string name)
        {
            string path = Path.Combine(Path.GetTempPath(), name);
            File.WriteAllText(path, PascalProgram);
            // Only the open dialog appears here, so its returned list is not needed.
            AnswerDialogs(1, path);
            Find<Button>(form, "loadSourceFileButton").PerformClick();
        }

        [Fact]
        public void LoadShowsTheFileWithItsLanguageAndBoldKeywords()
        {
            using (var form = new Form1())
            {
                form.Show();
                LoadFile(form, "load_test.pas");

                var box = Find<RichTextBox>(form, "sourceFileRichTextBox");
                Assert.Equal("Pascal", Find<ComboBox>(form, "sourceTypeComboBox").SelectedItem);
                Assert.Equal(PascalProgram, box.Text);
                Assert.True(IsBold(box, "integer"));
                Assert.True(IsBold(box, "begin"));
                // "a :=" covers a variable and an operator, neither of which is bold.
                Assert.False(IsBold(box, "a :="));
            }
        }

        [Fact]
        public void ConvertTranslatesForTheChosenLanguages()
        {
            using (var form = new Form1())
            {
                form.Show();
                var source = Find<ComboBox>(form, "sourceTypeComboBox");
                var target = Find<ComboBox>(form, "convertionTypeComboBox");
                var output = Find<RichTextBox>(form, "convertedFileRichTextBox");
                var convert = Find<Button>(form, "ConvertionButton");
                // A .txt file leaves the source list at C.
                LoadFile(form, "convert_test.txt");
                Assert.Equal("C", source.SelectedItem);
                target.SelectedItem = "Basic";
                // This conversion's output is not checked; it sets a first state that the next
                // click must replace.
                convert.PerformClick();

                // Changing only the source language translates again.
                source.SelectedItem = "Pascal";
                convert.PerformClick();
                // Pascal's "a: integer" in the var block must come out as a Basic Dim line.
                Assert.Contains("Dim a As Integer\n", output.Text);
                Assert.Contains("a = 1", output.Text);
                Assert.True(IsBold(output, "Integer"));

                target.SelectedItem = "Pascal";
                convert.PerformClick();
                // With the same language on both sides the right box must match the source text
                // exactly.
                Assert.Equal(PascalProgram, output.Text);
                Assert.True(IsBold(output, "begin"));
            }
        }

        [Fact]
        public void SaveWritesWhatTheRightBoxShows()
        {
            using (var form = new Form1())
            {
                form.Show();
                LoadFile(form, "save_test_source.pas");
                var target = Find<ComboBox>(form, "convertionTypeComboBox");
                var output = Find<RichTextBox>(form, "convertedFileRichTextBox");

                // The translation, then the copy that a same-language Convert shows.
                foreach (var language in new[] { "Basic", "Pascal" })
                {
                    target.SelectedItem = language;
                    Find<Button>(form, "ConvertionButton").PerformClick();
                    string path = Path.Combine(Path.GetTempPath(), "save_test." + (language == "Basic" ? "bas" : "pas"));
                    // Deleting first makes the read below reflect only this save.
                    File.Delete(path);
                    var shown = AnswerDialogs(2, path);
                    Find<Button>(form, "saveToFileButton").PerformClick();

                    // The file dialog's name box first holds a pattern for the target language,
                    // "*.bas" or "*.pas", then the success message follows.
                    Assert.Equal(new[] { Path.GetFileName(path).Replace("save_test", "*"), "Файл успешно сохранен" }, shown);
                    // A leading byte order mark and platform line endings are stripped before
                    // comparing, since the box text uses '\n'.
                    Assert.Equal(output.Text, File.ReadAllText(path).TrimStart('\uFEFF').Replace(System.Environment.NewLine, "\n"));
                }
            }
        }
    }
}
