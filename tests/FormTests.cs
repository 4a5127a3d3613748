using System.Linq;
using System.Windows.Forms;
using Xunit;

// Forms created in parallel crash Mono's Windows Forms.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ProgrammingLanguagesConverter
{
    public class FormTests
    {
        private static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        [Fact]
        public void StartShowsWindowWithBoxesListsAndButtons()
        {
            using (var form = new Form1())
            {
                form.Show();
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
                    Assert.Equal(new object[] { "C", "Pascal", "Basic" }, list.Items.Cast<object>());
                    Assert.Equal("C", list.SelectedItem);
                }
            }
        }
    }
}
