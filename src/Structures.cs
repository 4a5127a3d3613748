/*
 * Defines the lexem model shared by the form and LanguageConvertation. A Lexem carries the matched
 * text, a coarse LexemType and a fine LexemSubType. The form bolds lexems of type Keyword or
 * VarType, and adds one extra character of offset for programEnd.
 */
namespace ProgrammingLanguagesConverter
{

    //Симвоы и подтипы
    enum LexemSubType
    {
        any,
        variable,
        constant,
        endOfLine,
        spaceSymbol,
        stampleOpenSymbol,
        stampleCloseSymbol,
        squareStampleOpen,
        squareStampleClose,
        colonSymbol,
        commaSymbol,
        arrayRange,
        lineComment,
        blockCommentOpen,
        blockCommentClose,
        stringOpen,
        charOpen,
        /// <summary>
        /// When highlighting, syntaxHighlight advances its text offset one character past the
        /// Content of this subtype.
        /// </summary>
        programEnd,
        mathPlus,
        mathMinus,
        mathInc,
        mathDec,
        mathMultiply,
        mathDivide,
        mathEqual,
        mathUnequal,
        mathMore,
        mathLess,
        carriageReturn,
        //Ключевое слова дальше
        programStart,
        varBlock,
        constDef,
        blockStart,
        blockEnd,
        procedure,
        function,
        typeVoid,
        type8sInt,
        type8usInt,
        type16sInt,
        type16usInt,
        type32sInt,
        type32usInt,
        type64sInt,
        type64usInt,
        typeChar,
        type32Float,
        type64Float,
        typeString,
        algFor,
        algTo,
        algDo,
        algNext,
        algIf,
        algThen,
        algElse,
        algEnd,
        algWhile,
        algRepeat,
        algUntil,
        algLoop,
        algWend,
        algDownto,
        algSwitch,
        algCase,
        algOf,
        arrayType,
        logicAnd,
        logicOr,
        logicNot,
        logicAssign,
        logicAs,
        preProc,
        read,
        readln,
        write,
        writeln,
        returnWord
    };

    //Тип каждой лексемы
    enum LexemType
    {
        /// <summary>
        /// Of these four types, the form gives special treatment only to Keyword and VarType, which
        /// it draws in bold.
        /// </summary>
        Divider,//разделитель
        Keyword,
        Variable,
        VarType
    };

    //Лексема: значение, которое копируется при присваивании
    struct Lexem
    {
        /// <summary>
        /// The form searches for this text when highlighting, adds its length to the offset, and
        /// writes it unchanged when saving.
        /// </summary>
        public string Content { get; set; }
        public LexemType Type { get; set; }
        public LexemSubType SubType { get; set; }
        //"single" - может начинать двойную лексему, "double" - двойная лексема
        public string Ambiguousity { get; set; }

        public Lexem(string content, LexemType type, LexemSubType subType)
        {
            Content = content;
            Type = type;
            SubType = subType;
            // Ambiguousity starts null, which is neither "single" nor "double".
            Ambiguousity = null;
        }
    }
}
