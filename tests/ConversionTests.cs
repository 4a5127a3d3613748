/*
 * Each test translates a sample program and turns the joined lexem contents into normalized lines.
 * It then requires a list of expected lines to appear in that order, with any other output allowed
 * between them. The three sample programs together cover subprograms, declarations, input and
 * output, conditions and loops. The later tests each isolate one rule: nested if closing, loop-end
 * inversion, array sizes, subprogram locals and type-driven read and write formats.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace ProgrammingLanguagesConverter
{
    // Conversions through the program's own join: the shipped language files, then
    // SyntaxAnalyzer and LexemTranslate as ConvertionButton_Click calls them.
    public class ConversionTests
    {
        /// <summary>
        /// In this verbatim string each doubled quote is one quote character, so scanf and printf
        /// get a real "%i" format string; the do-while ending with b &gt; 0 is what the targets
        /// must show as an until condition with the test inverted.
        /// </summary>
        private const string CProgram = @"#include <stdio.h>
int sum(int x, int y) {
    return x + y;
}
void main() {
    int a, b;
    int arr[10];
    scanf(""%i"", &a);
    b = sum(a, 2) * 3;
    if (a > b) {
        printf(""%i"", a);
    } else {
        printf(""%i"", b);
    }
    while (a != 0) {
        a = a - 1;
    }
    do {
        b = b - 1;
    } while (b > 0);
}";

        /// <summary>
        /// The array is declared with bounds 1..5 and indexed up to 5 in the for loop; C output
        /// must therefore size it 6 so that index 5 stays valid.
        /// </summary>
        private const string PascalProgram = @"program test;
var
  a, b: integer;
  arr: array[1..5] of integer;
  i: integer;
function sum(x: integer; y: integer): integer;
begin
  sum := x + y;
end;
begin
  readln(a);
  b := sum(a, 2) * 3;
  for i := 1 to 5 do
  begin
    arr[i] := i * 2;
  end;
  if a > b then
  begin
    writeln(a);
  end
  else
  begin
    writeln(b);
  end;
  repeat
    b := b - 1;
  until b < 0;
end.";

        /// <summary>
        /// Uses a Sub as well as a Function so the targets must produce a void function in C and a
        /// procedure in Pascal; Loop Until exercises the repeat form without inversion into Pascal.
        /// </summary>
        private const string BasicProgram = @"Function Sum(x As Integer, y As Integer) As Integer
Return x + y
End Function
Sub Show(v As Integer)
Print v
End Sub
Dim a As Integer
Dim i As Integer
Dim arr(1 To 5) As Integer
Input a
a = Sum(1, 2)
For i = 1 To 5
arr(i) = i * 2
Next i
While a <> 0
a = a - 1
Wend
Do
a = a + 1
Loop Until a > 3
Show(a)";

        // The output's lines, each trimmed and with runs of spaces made one.
        private static string[] Convert(string from, string to, string program)
        {
            // Both files are opened by a bare name such as "C.xml", resolved against the current
            // directory, so the language files must sit where the tests run.
            var source = new ConvertableLanguage();
            source.LoadLexemsFromFile(from + ".xml");
            var target = new ConvertableLanguage();
            target.LoadLexemsFromFile(to + ".xml");
            // Carriage returns are dropped before splitting so Windows line endings leave no stray
            // '\r' at the end of any analyzed line.
            var lexems = LanguageConvertation.SyntaxAnalyzer(source.MainLexems, program.Replace("\r", "").Split('\n').ToList());
            // The translated lexems include newline lexems, so concatenating their contents alone
            // rebuilds the line structure that the next step splits on.
            string text = string.Concat(LanguageConvertation.LexemTranslate(lexems, source, target).Select(l => l.Content));
            // Blank lines are dropped too, e.g. "  for i := 1 to  5 do" becomes "for i := 1 to 5
            // do" and an empty line vanishes, so expected lists never count them.
            return text.Split('\n').Select(l => Regex.Replace(l, " +", " ").Trim()).Where(l => l != "").ToArray();
        }

        private static void AssertInOrder(string[] output, params string[] lines)
        {
            // Starting at -1 makes the first search begin at index 0; each later search starts
            // just past the previous match, so a repeated line such as "end;" needs its own later
            // occurrence, and a missing line gives -1, which can never exceed at.
            int at = -1;
            foreach (string line in lines)
            {
                int next = System.Array.IndexOf(output, line, at + 1);
                Assert.True(next > at, "'" + line + "' missing or out of order in:\n" + string.Join("\n", output));
                at = next;
            }
        }

        [Fact]
        public void CToPascal()
        {
            // C's main becomes the Pascal program block with a generated name, != becomes <>, and
            // do-while (b > 0) ends as until (b <= 0).
            AssertInOrder(Convert("C", "Pascal", CProgram), "program program_1;", "var", "function sum(x:integer; y:integer):integer; begin",
                "sum := x + y;", "end;", "begin", "read( a);", "b := sum(a, 2) * 3;", "if (a > b) then begin", "write('', a);",
                "end else begin", "while (a <> 0) do begin", "repeat", "until (b <= 0);");
        }

        [Fact]
        public void CToBasic()
        {
            AssertInOrder(Convert("C", "Basic", CProgram), "Function sum(x As Integer, y As Integer) As Integer", "Return x + y",
                "End Function", "Dim arr(1 To 10) As Integer", "Dim a As Integer", "Input a", "If (a > b) Then", "Print \"\" ; a",
                "Else", "Print \"\" ; b", "End If", "While (a <> 0)", "Wend", "Do", "Loop Until (b <= 0)");
        }

        [Fact]
        public void PascalToC()
        {
            // array[1..5] is expected as arr[6], the main block's declarations are gathered on one
            // line, "to 5" becomes "<= 5", and until b < 0 becomes while (b >= 0).
            AssertInOrder(Convert("Pascal", "C", PascalProgram), "int sum (int x, int y){", "return x + y;", "}", "void main()", "{",
                "int a; int b; int arr[6]; int i;", "scanf(\"%i\", &a);", "for (i = 1; i <= 5; i++)", "arr[i] = i * 2;",
                "if ( a > b )", "printf(\"%i \\n\", a);", "else", "do", "while ( b >= 0);");
        }

        [Fact]
        public void PascalToBasic()
        {
            AssertInOrder(Convert("Pascal", "Basic", PascalProgram), "Dim a As Integer", "Dim arr(1 To 5) As Integer",
                "Function sum (x As Integer, y As Integer) As Integer", "sum = x + y", "End Function", "Input a", "For i = 1 To 5",
                "arr(i) = i * 2", "Next i", "If a > b Then", "Print a", "Else", "Print b", "End If", "Do", "Loop Until b < 0");
        }

        [Fact]
        public void BasicToC()
        {
            // The declaration line lists arr and i before a, although a is declared first in the
            // source, and has no space before "int a"; the expected text keeps that exact form.
            AssertInOrder(Convert("Basic", "C", BasicProgram), "int Sum(int x, int y)", "{", "return x + y;", "}", "void Show(int v)",
                "printf( \"%i\", v);", "void main()", "int arr[6]; int i;int a;", "scanf( \"%i\", &a);", "a = Sum(1, 2);",
                "for (i = 1; i <= 5; i++)", "arr[i] = i * 2;", "while ( a != 0)", "do", "a = a + 1;", "while ( a <= 3);", "Show(a);", "}");
        }

        [Fact]
        public void BasicToPascal()
        {
            AssertInOrder(Convert("Basic", "Pascal", BasicProgram), "program program_1;", "var", "function Sum(x:integer; y:integer):integer;",
                "begin", "Sum := x + y;", "end;", "procedure Show(v:integer);", "write( v);", "end;", "begin", "read( a);",
                "a := Sum(1, 2);", "for i := 1 to 5 do", "arr[i] := i * 2;", "while a <> 0 do", "repeat", "a := a + 1;",
                "until a > 3;", "Show(a);", "end.");
        }

        [Fact]
        public void BasicTargetClosesEachIfAfterItsBlock()
        {
            // Each nested If must get its own End If right after its block, and both must come
            // before the statement that follows the outer block.
            AssertInOrder(Convert("C", "Basic", "void main() {\n    if (a > b) {\n        if (a > 1) {\n            a = 1;\n        }\n    }\n    b = 2;\n}"),
                "If (a > b) Then", "If (a > 1) Then", "a = 1", "End If", "End If", "b = 2");
        }

        [Fact]
        public void LoopEndConditionIsInvertedBetweenWhileAndUntil()
        {
            // CONDITION is a placeholder replaced per case; a C do-while condition is negated on
            // the way to Until, e.g. a == 1 && b < 2 becomes a <> 1 Or b >= 2, while Basic Until
            // to Pascal until keeps the condition as written.
            string loop = "void main() {\n    do {\n        a = a - 1;\n    } while (CONDITION);\n}";
            AssertInOrder(Convert("C", "Basic", loop.Replace("CONDITION", "a == 1 && b < 2")), "Loop Until (a <> 1 Or b >= 2)");
            AssertInOrder(Convert("C", "Pascal", loop.Replace("CONDITION", "a != 1 || b > 2")), "until (a = 1 and b <= 2);");
            AssertInOrder(Convert("Basic", "C", "Do\na = a + 1\nLoop Until a = 3"), "while ( a != 3);");
            AssertInOrder(Convert("Basic", "Pascal", "Do\na = a + 1\nLoop Until a = 3"), "until a = 3;");
        }

        [Fact]
        public void ArrayBoundsGiveTheTargetsBoundsAndSizes()
        {
            AssertInOrder(Convert("Basic", "C", "Dim arr(0 To 9) As Integer\narr(0) = 1"), "int arr[10];", "arr[0] = 1;");
            AssertInOrder(Convert("Basic", "Pascal", "Dim arr(1 To 5) As Integer\narr(1) = 1"), "array[1..5] of integer;", "arr[1] := 1;");
            // Every Pascal upper bound gains one in C: 1..5 gives 6 and 1..3 gives 4.
            AssertInOrder(Convert("Pascal", "C", "var\n  a: integer;\n  arr: array[1..5] of integer;\n  brr: array[1..3] of integer;\nbegin\n  a := 1;\nend."),
                "int a; int arr[6]; int brr[4];");
            // A single bound, arr(10), declares indexes 0 through 10, so C needs 11 elements for
            // arr[10] to stay in range.
            AssertInOrder(Convert("Basic", "C", "Dim arr(10) As Integer\narr(10) = 1"), "int arr[11];", "arr[10] = 1;");
            AssertInOrder(Convert("Pascal", "C", "var\n  arr: array[1..10] of integer;\nbegin\n  arr[10] := 1;\nend."), "int arr[11];");
        }

        [Fact]
        public void PascalSubprogramsKeepTheirLocalsToC()
        {
            string[] output = Convert("Pascal", "C", "program t;\nprocedure p;\nconst\n  k: integer = (1 + 2) * 3;\nvar\n  arr: array[1..10] of integer;\n"
                + "begin\n  arr[1] := k;\nend;\nfunction f: integer;\nbegin\n  f := 1;\nend;\nbegin\n  p;\nend.");
            // Single fails unless exactly one line starts with the array followed by the const,
            // proving the procedure's locals share one line.
            string locals = output.Single(l => l.StartsWith("int arr[11]; const int k="));
            // The function's assignment to its own name, f := 1, must turn into return 1.
            AssertInOrder(output, "void p()", "{", locals, "arr[1] = k;", "}", "int f(){", "return 1;", "}");
            // The initializer keeps its order (its values are not carried over).
            Assert.True(locals.IndexOf('{') < locals.IndexOf('}'), locals);
        }

        [Fact]
        public void ReadAndWriteToCFormatEachVariableByItsType()
        {
            // The format follows each variable's declared type: integer is %i, real becomes double
            // with %lf, string becomes char* with %s; writeln adds a \n escape to the format and
            // write does not.
            AssertInOrder(Convert("Pascal", "C", "var\n  a: integer;\n  s: string;\n  r: real;\nbegin\n  readln(r);\n  writeln(s);\n  write(a);\nend."),
                "void main()", "int a; char* s; double r;", "scanf(\"%lf\", &r);", "printf(\"%s \\n\", s);", "printf(\"%i\", a);");
        }
    }
}
