/*
 * Runs the converter window. A loaded file is shown in the left box and split into lexems by
 * LanguageConvertation.SyntaxAnalyzer, using the source language's table. LexemTranslate maps
 * those lexems into the target language; the result is shown in the right box and written out on
 * save. The C.xml, Pascal.xml or Basic.xml tables are loaded into sourceLang and requiredLang only
 * when the matching dirty flag is set. Editing the text or switching either language sets
 * bTextChanged, so the next conversion re-tokenizes and retranslates; otherwise the cached
 * outputFileLexem is only redrawn.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace ProgrammingLanguagesConverter
{
    public partial class Form1 : Form
    {
        //Главный лист исходного кода в котором храняться строчки вместе со знаками табуляции и переносами
        List<string> sourceFile = new List<string>();
        //Главный лист на выходу в котором храняться строчки вместе со знаками табуляции и переносами
        List<string> outputFile = new List<string>();
        //Разобранный код исходного файла
        List<Lexem> sourceFileLexem = new List<Lexem>();
        //Выходой код
        List<Lexem> outputFileLexem = new List<Lexem>();
        //Настройки исходного языка
        ConvertableLanguage sourceLang = new ConvertableLanguage();
        //Настройки конечного языка
        ConvertableLanguage requiredLang = new ConvertableLanguage();

        /// <summary>
        /// All three flags start true, so the first load or conversion reads the language tables
        /// and tokenizes the text before anything is cached.
        /// </summary>
        bool bTextChanged = true;//изменился ли код в исходном файле?
        bool bSourceTypeLangChanged = true;//изменился ли исходный язык?
        bool bRequiredTypeLangChanged = true;//изменился ли конечный язык?

        //Путь к исходному файлу
        private string SourceFilePath
        {
            get
            {
                // The path is not stored elsewhere: it is whatever the text box currently holds.
                return sourcePathTextBox.Text;
            }
            set
            {
                sourcePathTextBox.Text = value;
            }
        }

        //Путь сохранения
        private string SaveToFilePath { get; set; }

        public Form1()
        {
            InitializeComponent();
        }

        private void sourcePathTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                SourceFilePath = sourcePathTextBox.Text;
        }

        private void sourcePathTextBox_Leave(object sender, EventArgs e)
        {
            SourceFilePath = sourcePathTextBox.Text;
        }

        //Подсвечивание синтаксиса в "поле кода"
        private void syntaxHighlight(RichTextBox target, List<Lexem> source)
        {
            //Дивиженм везде курсор и разукрашиваем что надо
            int idx = 0;

            // Offsets count characters of the box text. SyntaxAnalyzer drops runs of spaces and
            // the quote characters, so each lexem is looked up from the offset on.
            string text = target.Text;
            foreach (var item in source)
            {
                // The search starts at idx, so a word that occurs earlier in the text is never
                // matched again. The idx < text.Length guard stops IndexOf from being given a
                // start past the end. Example: in "begin x" with lexems "begin" and "x", "begin"
                // is found at 0 and idx becomes 5; "x" is then found at 6 and idx becomes 7. If a
                // lexem is not found, idx stays put and still moves on by the lexem's length.
                int found = idx < text.Length ? text.IndexOf(item.Content, idx, StringComparison.OrdinalIgnoreCase) : -1;
                if (found >= 0)
                    idx = found;
                // Only keywords and type names are bolded. Select followed by SelectionFont
                // changes just that range and leaves the rest of the box in its regular font.
                if (item.Type == LexemType.Keyword || item.Type == LexemType.VarType)
                {
                    target.Select(idx, item.Content.Length);
                    target.SelectionFont = new Font(target.Font, FontStyle.Bold);
                }

                // A programEnd lexem moves the offset one character past its own length.
                if (item.SubType == LexemSubType.programEnd)
                {
                    idx ++;
                }

                idx += item.Content.Length;
            }
        }
        //Загрузка исходного файла
        private void loadSourceFileButton_Click(object sender, EventArgs e)
        {
            var FileSearcher = new OpenFileDialog();
            FileSearcher.Filter = "Файлы исходного кода|*.txt;*.pas;*.c;*.bas";
            // Cancelling the dialog returns before any state changes.
            if (FileSearcher.ShowDialog() != DialogResult.OK) return;
            SourceFilePath = FileSearcher.FileName;
            StreamReader sourceSRead = null;
            sourceFile = new List<string>();
            try
            {
                // If the reader cannot be opened, the path is cleared and the handler returns. By
                // then sourceFile has already been replaced with an empty list.
                sourceSRead = new StreamReader(SourceFilePath, Encoding.Default);
            }
            catch
            {
                MessageBox.Show("Неверно указан путь к исходному файлу! Выбирите файл еще раз и повторите попытку.");
                SourceFilePath = "";
                return;
            }
            //Выбор языка автоматом в зависимости от расширения у файла
            var extension = "";
            // Walks back from the end to the last dot, e.g. "main.PAS" gives "PAS", lowercased to
            // "pas". Unknown extensions, or a path with no dot, leave the source language as it
            // was.
            int position = SourceFilePath.Length - 1;
            while (position >= 0 && SourceFilePath[position] != '.')
            {
                extension = SourceFilePath[position] + extension;
                position--;
            }
            // Setting SelectedItem raises sourceTypeComboBox_SelectedIndexChanged only when the
            // choice actually changes; that handler sets bSourceTypeLangChanged, so the table
            // below gets reloaded.
            switch (extension.ToLower())
            {
                case "c":
                    {
                        sourceTypeComboBox.SelectedItem = sourceTypeComboBox.Items[0];
                        break;
                    }
                case "pas":
                    {
                        sourceTypeComboBox.SelectedItem = sourceTypeComboBox.Items[1];
                        break;
                    }
                case "bas":
                    {
                        sourceTypeComboBox.SelectedItem = sourceTypeComboBox.Items[2];
                        break;
                    }
            }
            //заполнение исходного листа содержимым файла
            while (true)
            {
                // ReadLine strips the line terminators and returns null at end of file, which ends
                // the loop.
                var line = sourceSRead.ReadLine();
                if (line == null)
                {
                    break;
                }
                sourceFile.Add(line);
            }
            sourceSRead.Close();
            sourceFileRichTextBox.Text = "";
            for (int line = 0; line < sourceFile.Count; line++)
            {
                // Each line is appended with '\n', so the box text ends with a newline. Every
                // assignment to Text raises TextChanged, which leaves bTextChanged true.
                sourceFileRichTextBox.Text += sourceFile[line] + '\n';
            }
            if (bSourceTypeLangChanged)
            {
                // The strings here must match the combo box items exactly; any other value loads
                // no table.
                switch (sourceTypeComboBox.SelectedItem.ToString())
                {
                    case "C":
                        {
                            sourceLang.LoadLexemsFromFile("C.xml");
                            break;
                        }
                    case "Pascal":
                        {
                            sourceLang.LoadLexemsFromFile("Pascal.xml");
                            break;
                        }
                    case "Basic":
                        {
                            sourceLang.LoadLexemsFromFile("Basic.xml");
                            break;
                        }
                }
                bSourceTypeLangChanged = false;
            }
                        
            // Tokenizes the box's Lines rather than sourceFile, so syntaxHighlight's offsets refer
            // to the same text it searches.
            sourceFileLexem = LanguageConvertation.SyntaxAnalyzer(sourceLang.MainLexems, sourceFileRichTextBox.Lines.ToList());
            syntaxHighlight(sourceFileRichTextBox, sourceFileLexem);
        }

        //Конвертация кода в зависимости от исходного и конечного языков
        private void ConvertionButton_Click(object sender, EventArgs e)
        {
            // Clearing first matters because the lexem loop below appends to Text.
            convertedFileRichTextBox.Text = "";
            if (bSourceTypeLangChanged)
            {
                switch (sourceTypeComboBox.SelectedItem.ToString())
                {
                    case "C":
                        {
                            sourceLang.LoadLexemsFromFile("C.xml");
                            break;
                        }
                    case "Pascal":
                        {
                            sourceLang.LoadLexemsFromFile("Pascal.xml");
                            break;
                        }
                    case "Basic":
                        {
                            sourceLang.LoadLexemsFromFile("Basic.xml");
                            break;
                        }
                }
                bSourceTypeLangChanged = false;
            }
            if (bRequiredTypeLangChanged)
            {
                switch (convertionTypeComboBox.SelectedItem.ToString())
                {
                    case "C":
                        {
                            requiredLang.LoadLexemsFromFile("C.xml");
                            break;
                        }
                    case "Pascal":
                        {
                            requiredLang.LoadLexemsFromFile("Pascal.xml");
                            break;
                        }
                    case "Basic":
                        {
                            requiredLang.LoadLexemsFromFile("Basic.xml");
                            break;
                        }
                }
                bRequiredTypeLangChanged = false;
            }
            // When both boxes show the same language, the source text is copied as is and no
            // translation runs. This branch neither clears bTextChanged nor touches
            // outputFileLexem.
            if (sourceTypeComboBox.SelectedItem == convertionTypeComboBox.SelectedItem)//если не нужно ничего переводить
            {
                convertedFileRichTextBox.Text = sourceFileRichTextBox.Text;
                // Save writes the copy: its lines with a "\n" entry between them.
                outputFile.Clear();
                // Example: "a\nb\n" splits into "a", "b" and "", so outputFile becomes "a", "\n",
                // "b", "\n", "". Save writes that as a, line break, b, line break.
                string[] lines = convertedFileRichTextBox.Text.Split('\n');
                for (int line = 0; line < lines.Length; line++)
                {
                    if (line > 0)
                        outputFile.Add("\n");
                    outputFile.Add(lines[line]);
                }
                // Reusing sourceFileLexem works because the copied text is identical to the source
                // box.
                syntaxHighlight(convertedFileRichTextBox, sourceFileLexem);//Подсвечивание ключевых слов в "поле кода"
                return;//чтобы не делать конвертации
            }

            // Re-tokenizes from the box rather than reusing the lexems from loading, so edits made
            // after loading are included.
            if (bTextChanged)
            {
                sourceFileLexem.Clear();
                sourceFileLexem = LanguageConvertation.SyntaxAnalyzer(sourceLang.MainLexems, sourceFileRichTextBox.Lines.ToList());

                bTextChanged = false;
                outputFileLexem.Clear();
                outputFileLexem = LanguageConvertation.LexemTranslate(sourceFileLexem, sourceLang, requiredLang);
                outputFile.Clear();
                // One outputFile entry is added per lexem. On save, an entry that is exactly "\n"
                // becomes a line break and any other entry is written verbatim.
                foreach (Lexem item in outputFileLexem)//заполинием строковый лист для записи в файл
                {
                    outputFile.Add(item.Content);
                }
            }
            // Runs on every click. When nothing changed, the cached translation is simply redrawn.
            foreach (Lexem item in outputFileLexem)//выводим на поле код
            {
                convertedFileRichTextBox.Text += item.Content;
            }            
            syntaxHighlight(convertedFileRichTextBox, outputFileLexem);//подсвечиваем на поле код

        }

        private void saveToFileButton_Click(object sender, EventArgs e)//кнопка сохранения файла
        {
            SaveFileDialog FileSearcher = new SaveFileDialog();
            FileSearcher.Filter = "Файлы исходного кода|*.txt;*.pas;*.c;*.bas";
            // Suggests a file-name pattern matching the target language. SelectedItem is assumed
            // non-null, which Form1_Load ensures.
            switch (convertionTypeComboBox.SelectedItem.ToString())
            {
                case "C":
                    {
                        FileSearcher.FileName = "*.c";
                        break;
                    }
                case "Pascal":
                    {
                        FileSearcher.FileName = "*.pas";
                        break;
                    }
                case "Basic":
                    {
                        FileSearcher.FileName = "*.bas";
                        break;
                    }
            }
            // Cancelling returns before any file is touched.
            if (FileSearcher.ShowDialog() != DialogResult.OK) return;
            SaveToFilePath = FileSearcher.FileName;
            StreamWriter outputSWrite = null;
            sourceFile = new List<string>();
            try
            {
                // Passing false truncates an existing file instead of appending to it.
                outputSWrite = new StreamWriter(SaveToFilePath,false, Encoding.Default);
            }
            catch
            {
                MessageBox.Show("Неверно заданы параметры сохранения! Повторите попытку еще раз.");
                SaveToFilePath = "";
                return;
            }
            foreach (string item in outputFile)//заполняем поток
            {
                if (item == "\n")
                {
                    outputSWrite.WriteLine();
                }
                else
                {
                    outputSWrite.Write(item);
                }
            }
            // Closing the writer flushes the buffered text to the file.
            outputSWrite.Close();

            MessageBox.Show("Файл успешно сохранен");
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // Index 0 is "C" in both boxes. Selecting here guarantees that the handlers'
            // SelectedItem.ToString() calls have a value.
            convertionTypeComboBox.SelectedIndex = 0;
            sourceTypeComboBox.SelectedIndex = 0;
        }

        private void sourceFileRichTextBox_TextChanged(object sender, EventArgs e)
        {
            // This fires for programmatic Text assignments as well as typing, including the fills
            // done by the load and convert handlers.
            bTextChanged = true;
        }

        private void sourceTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A new source language makes the cached translation stale too.
            bSourceTypeLangChanged = true;
            bTextChanged = true;
        }

        private void convertionTypeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A new target language also makes the cached outputFileLexem stale, so the
            // translation must be redone.
            bRequiredTypeLangChanged = true;
            bTextChanged = true;
        }
    }
}
