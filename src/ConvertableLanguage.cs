using System;
using System.Collections.Generic;
using System.Xml;

namespace ProgrammingLanguagesConverter
{
    //Настройки языка, читаемые из его файла (C.xml, Pascal.xml, Basic.xml)
    class ConvertableLanguage
    {
        public string Name;
        //Таблица лексем языка
        public List<Lexem> MainLexems = new List<Lexem>();
        //Шаблон заголовка цикла for: подтипы по порядку
        public List<Lexem> ForLoopLexems = new List<Lexem>();
        public bool BGapInArr;//массив объявляется нижней и верхней границей
        public bool BStrictlyStamples;//условие в скобках
        public bool BStrictlyBlockInRepeat;//тело repeat - блок
        public bool BNeedCloser;//после условия then/do
        public bool BInversedRepeat;//условие конца цикла обратное

        /// <summary>
        /// Reads a language file; each load replaces what the last one read.
        /// </summary>
        public void LoadLexemsFromFile(string path)
        {
            var document = new XmlDocument();
            document.Load(path);
            XmlElement root = document.DocumentElement;
            Name = root.GetAttribute("Name");
            BGapInArr = ReadFlag(root, "BGapInArr");
            BStrictlyStamples = ReadFlag(root, "BStrictlyStamples");
            BStrictlyBlockInRepeat = ReadFlag(root, "BStrictlyBlockInRepeat");
            BNeedCloser = ReadFlag(root, "BNeedCloser");
            BInversedRepeat = ReadFlag(root, "BInversedRepeat");
            // Both elements must be present: the indexer gives null for a missing one, and
            // ReadLexems then fails on it.
            MainLexems = ReadLexems(root["Lexems"]);
            ForLoopLexems = ReadLexems(root["ForLoop"]);
        }

        /// <summary>
        /// Only the exact text "true" turns a flag on, so a missing attribute, "True" or "1" all
        /// leave it off.
        /// </summary>
        private static bool ReadFlag(XmlElement root, string name)
        {
            return root.GetAttribute(name) == "true";
        }

        private static List<Lexem> ReadLexems(XmlElement list)
        {
            var lexems = new List<Lexem>();
            // GetElementsByTagName walks all descendants in document order, so the file's order
            // becomes the list's order.
            foreach (XmlElement item in list.GetElementsByTagName("Lexem"))
            {
                // Type and SubType must match enum member names exactly (this Enum.Parse is
                // case-sensitive); any other text throws and aborts the whole load.
                var lexem = new Lexem(item.GetAttribute("Content"),
                    (LexemType)Enum.Parse(typeof(LexemType), item.GetAttribute("Type")),
                    (LexemSubType)Enum.Parse(typeof(LexemSubType), item.GetAttribute("SubType")));
                // Set only when given; otherwise Lexem keeps whatever its constructor set.
                if (item.HasAttribute("Ambiguousity"))
                    lexem.Ambiguousity = item.GetAttribute("Ambiguousity");
                lexems.Add(lexem);
            }
            return lexems;
        }
    }
}
