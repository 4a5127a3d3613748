/*
 * Lexes single lines with each language file and compares the lexems as "content:subType" strings.
 * The expected lists show the splitting rules. A run of indentation, spaces or a tab, gives one
 * space lexem. Operators written without spaces are still separated. Bold keeps only keyword and
 * type lexems, so only those are compared.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

namespace ProgrammingLanguagesConverter
{
    // Each language file through ConvertableLanguage.LoadLexemsFromFile and SyntaxAnalyzer, as
    // Form1 calls them.
    public class LanguageFileTests
    {
        // "content:subType" for every lexem, newlines left out.
        private static string[] Analyze(string file, params string[] lines)
        {
            var language = new ConvertableLanguage();
            language.LoadLexemsFromFile(file);
            // Newline lexems are filtered out so expected lists hold just the line's own lexems.
            return LanguageConvertation.SyntaxAnalyzer(language.MainLexems, lines.ToList())
                .Where(l => l.Content != "\n")
                .Select(l => l.Content + ":" + l.SubType).ToArray();
        }

        private static List<Lexem> Bold(string file, string line)
        {
            var language = new ConvertableLanguage();
            language.LoadLexemsFromFile(file);
            // One line is analyzed, so only its keyword and type lexems come back, in order.
            return LanguageConvertation.SyntaxAnalyzer(language.MainLexems, new List<string> { line })
                .Where(l => l.Type == LexemType.Keyword || l.Type == LexemType.VarType).ToList();
        }

        [Fact]
        public void CFileSplitsIndentedLines()
        {
            // Two leading spaces yield a single " " lexem, and "<=" comes out as two lexems,
            // mathLess then logicAssign.
            Assert.Equal(new[] { " :spaceSymbol", "for:algFor", " :spaceSymbol", "(:stampleOpenSymbol", "i:variable",
                " :spaceSymbol", "=:logicAssign", " :spaceSymbol", "1:constant", ";:endOfLine", " :spaceSymbol",
                "i:variable", " :spaceSymbol", "<:mathLess", "=:logicAssign", " :spaceSymbol", "10:constant",
                ";:endOfLine", " :spaceSymbol", "i:variable", "++:mathInc", "):stampleCloseSymbol", " :spaceSymbol",
                "{:blockStart" }, Analyze("C.xml", "  for (i = 1; i <= 10; i++) {"));
            // With no spaces around them, "==" and "!=" are still separated from the variables as
            // single lexems.
            Assert.Equal(new[] { "\t:spaceSymbol", "a:variable", " :spaceSymbol", "==:mathEqual", " :spaceSymbol", "b:variable",
                "!=:mathUnequal", "c:variable", ";:endOfLine" }, Analyze("C.xml", "\ta == b!=c;"));
            // main counts as programStart and is kept among the keyword and type lexems.
            Assert.Equal(new[] { "int:type32sInt", "void:typeVoid", "main:programStart" },
                Bold("C.xml", "int void main").Select(l => l.Content + ":" + l.SubType));
        }

        [Fact]
        public void PascalFileSplitsIndentedLines()
        {
            Assert.Equal(new[] { " :spaceSymbol", "if:algIf", " :spaceSymbol", "a:variable", " :spaceSymbol",
                ">:mathMore", " :spaceSymbol", "b:variable", " :spaceSymbol", "then:algThen" },
                Analyze("Pascal.xml", "    if a > b then"));
            // ":=" is one logicAssign lexem while a lone ":" is colonSymbol; "1..5" splits into
            // constant, arrayRange, constant.
            Assert.Equal(new[] { "\t:spaceSymbol", "x:variable", " :spaceSymbol", ":=:logicAssign", " :spaceSymbol",
                "y:variable", "<>:mathUnequal", "2:constant", ";:endOfLine", " :spaceSymbol", "arr:variable",
                "::colonSymbol", " :spaceSymbol", "array:arrayType", "[:squareStampleOpen", "1:constant",
                "..:arrayRange", "5:constant", "]:squareStampleClose", " :spaceSymbol", "of:algOf",
                " :spaceSymbol", "integer:type32sInt", ";:endOfLine" },
                Analyze("Pascal.xml", "\tx := y<>2; arr: array[1..5] of integer;"));
            // The final "end." yields blockEnd followed by programEnd.
            Assert.Equal(new[] { "end:blockEnd", ".:programEnd" }, Analyze("Pascal.xml", "end."));
        }

        [Fact]
        public void BasicFileSplitsIndentedLines()
        {
            Assert.Equal(new[] { "Dim:varBlock", " :spaceSymbol", "arr:variable", "(:stampleOpenSymbol", "1:constant",
                " :spaceSymbol", "To:algTo", " :spaceSymbol", "5:constant", "):stampleCloseSymbol", " :spaceSymbol",
                "As:logicAs", " :spaceSymbol", "Integer:type32sInt" }, Analyze("Basic.xml", "Dim arr(1 To 5) As Integer"));
            // Two spaces and a tab of indentation must give the same lexems once the tab lexem is
            // read as a space.
            Assert.Equal(Analyze("Basic.xml", "  If a <> b Then"), Analyze("Basic.xml", "\tIf a <> b Then")
                .Select(l => l.Replace("\t", " ")).ToArray());
            // Each quote comes out as a stringOpen lexem with empty content, the quoted x as a
            // variable, and Basic's ";" as commaSymbol.
            Assert.Equal(new[] { "Print:write", " :spaceSymbol", ":stringOpen", "x:variable", ":stringOpen",
                ";:commaSymbol", " :spaceSymbol", "a:variable" }, Analyze("Basic.xml", "Print \"x\"; a"));
        }
    }
}
