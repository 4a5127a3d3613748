/*
 * Translates a program between C, Pascal and Basic, choosing every rule by comparing the
 * languages' Name strings. SyntaxAnalyzer cuts each source line into lexems at the source
 * language's divider characters. Where the table lists a held divider plus what follows as a
 * "double" lexem, the two are joined, and every string of the given line list gets "\n" appended.
 * LexemTranslate walks such a list once, steered by local flags, counters and remembered output
 * indexes, appending target lexems and inserting declarations, headers and closers at earlier
 * positions. A per-target pass then adds program framing, and empty placeholders and newlines or
 * spaces after a newline are removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace ProgrammingLanguagesConverter
{
    /// <summary>
    /// The class has no static fields. All working state lives in the locals of each call, so one
    /// translation carries nothing into the next; the only outside effect is SyntaxAnalyzer's edit
    /// of the line list it is given.
    /// </summary>
    static class LanguageConvertation
    {
        /// <summary>
        /// Produces one flat lexem list in reading order, line after line. Characters are scanned
        /// one at a time. Each divider character ends the word before it, the word is resolved
        /// against the whole language table, and the divider against the divider list. A divider
        /// marked "single" is held back one step so it can merge with the next divider or word into
        /// a "double" lexem. A divider whose Content is longer than one character never matches the
        /// per-character test, so multi-character symbols come out only as such merged pairs.
        /// </summary>
        public static List<Lexem> SyntaxAnalyzer(List<Lexem> sourceLangLex, List<string> sourceFile)
        {
            int textLexemEnd = 0; // Конец лексемы
            int textLexemStart = 0; // Начало лексемы
            // Holds the Content of a held "single" divider, or null when nothing is held. It is
            // declared outside the line loop, so a hold survives from the end of one line into the
            // next.
            string heldDivider = null; // Первый символ возможной двойной лексемы
            List<Lexem> dividers = new List<Lexem>(); // Делители
            List<Lexem> returnLexemsList = new List<Lexem>(); // Лексемы с именами переменных, символов, строк и тд. 
            // Only Divider-type lexems split text. Keywords and word operators such as
            // letters-only names are recognised afterwards, when the whole word between two
            // dividers is looked up by FindLexemByName.
            foreach (Lexem l in sourceLangLex)
            {
                if (l.Type == LexemType.Divider)
                {
                    dividers.Add(l);
                }            
            }
            // Makes sure the "\n" appended to every line below counts as a divider, so the last
            // word of each line is always flushed. Because it is added after the language's own
            // dividers and lookups return the first match, a "\n" divider that the language
            // defines itself is found first and wins.
            dividers.Add(new Lexem("\n", LexemType.Divider, LexemSubType.carriageReturn));
            for (int j = 0; j < sourceFile.Count(); j++) // Для каждой строки из файла-кода
            {
                // The change is written back into the caller's list, so after this call every line
                // string ends with "\n", and calling again on the same list would append a second
                // one.
                sourceFile[j] = sourceFile[j] + "\n";
                // With a leading space the word start is moved past it. If space is also a
                // divider, the divider step for index 0 still emits it and then resets the start
                // to 1 anyway, so both paths agree.
                if (sourceFile[j].Length > 0 && sourceFile[j][0] == ' ')
                    textLexemStart = 1;
                else
                    textLexemStart = 0;
                // textLexemEnd only matters while a divider is being handled; resetting it per
                // line keeps a stale value from the previous line out of the first Substring call.
                textLexemEnd = 0;
                for (int i = 0; i < sourceFile[j].Length; i++) // ищем совпадения символов с делителями; проходим каждый символ в этой строке
                {
                    // Within a run of spaces only the first reaches the divider test; each further
                    // space just moves the word start past itself. Example: in "a  b\n" the space
                    // at index 1 ends "a", the space at index 2 sets the start to 3, and the "\n"
                    // at index 4 cuts "b" from 3 to 4, so one space lexem stands between the
                    // words.
                    if (i > 0 && sourceFile[j][i] == ' ' && sourceFile[j][i - 1] == ' ')
                    {
                        textLexemStart = i + 1;
                    }
                    else if (CheckLexemContaining(sourceFile[j][i], dividers))
                    {
                        // Default value, replaced below whenever there is word text before this
                        // divider.
                        Lexem wordLexem = new Lexem();
                        textLexemEnd = i;
                        // Two dividers in a row leave the start equal to i, so no empty word lexem
                        // is produced. Example: for ")" followed by ";", the start after ")" is
                        // already the index of ";".
                        if (i > textLexemStart)
                        {
                            // The word is matched ignoring case, so "BEGIN" and "begin" give the
                            // same table lexem. An unknown word becomes a constant if its first
                            // character is a digit, otherwise a variable.
                            wordLexem = FindLexemByName(sourceFile[j].Substring(textLexemStart, textLexemEnd - textLexemStart), sourceLangLex);
                            // A held divider is tested against the word that follows it; only a
                            // table entry marked "double" merges the two into one lexem.
                            if (heldDivider != null)
                            {
                                // The combined text is searched in the full language table, not
                                // just among dividers, so a divider followed by letters can form
                                // one lexem when the table lists such an entry with Ambiguousity
                                // "double".
                                Lexem wordPair = FindLexemByName(heldDivider + wordLexem.Content, sourceLangLex);
                                if (wordPair.Ambiguousity == "double")
                                {
                                    returnLexemsList.Add(wordPair);
                                }
                                else
                                {
                                    // Without a merge both parts are emitted, the held divider
                                    // first to keep source order, and the hold ends either way.
                                    returnLexemsList.Add(FindLexemByName(heldDivider, sourceLangLex));
                                    returnLexemsList.Add(wordLexem);
                                }
                                // heldDivider is not reset per line, so a held divider at a line's
                                // end pairs with the next line's first lexem.
                                heldDivider = null;
                            }
                            else
                            {
                                returnLexemsList.Add(wordLexem);
                            }
                        }
                        // The divider is resolved against the divider list only, so a non-divider
                        // table entry with the same text cannot take its place.
                        string charAsString = new string(sourceFile[j][i], 1);
                        Lexem dividerLexem = FindLexemByName(charAsString, dividers);
                        // The held divider is tried first, so a second "single" completes it.
                        Lexem pair = heldDivider != null ? FindLexemByName(heldDivider + dividerLexem.Content, sourceLangLex) : new Lexem();
                        // Example: if '<' is marked "single" and "<=" is listed as "double", then
                        // in "<=" the '<' is held and, when '=' arrives, the pair "<=" goes out as
                        // one lexem and nothing remains held.
                        if (pair.Ambiguousity == "double")
                        {
                            returnLexemsList.Add(pair);
                            heldDivider = null;
                        }
                        else if (dividerLexem.Ambiguousity == "single")
                        {
                            if (heldDivider != null)
                                returnLexemsList.Add(FindLexemByName(heldDivider, sourceLangLex));
                            heldDivider = dividerLexem.Content;
                        }
                        else if (heldDivider != null)
                        {
                            returnLexemsList.Add(FindLexemByName(heldDivider, sourceLangLex));
                            returnLexemsList.Add(dividerLexem);
                            heldDivider = null;
                        }
                        else
                        {
                            // The string-opening divider is emitted with empty Content, so the
                            // quote character is not kept as text here. LexemTranslate recognises
                            // it by its stringOpen subtype and emits the target's own lexem for
                            // it.
                            if (dividerLexem.SubType == LexemSubType.stringOpen)
                            {
                                dividerLexem.Content = "";
                            }
                            returnLexemsList.Add(dividerLexem);
                        }
                        // Both markers move past the divider, so the next word starts on the
                        // following character.
                        textLexemStart = textLexemEnd = i + 1;
                    }
                }
            }
            return returnLexemsList;
        }
        /// <summary>
        /// Converts a source lexem list into target lexems in one forward pass. Each lexem is
        /// dispatched first by Type (Variable, then VarType) and then by SubType. A branch ending
        /// in continue has dropped the lexem or replaced it with a hand-built sequence; every other
        /// lexem reaches the last statement of the loop, which emits the target lexem of the same
        /// subtype. Output is not append-only: declarations, headers and closers are inserted at
        /// indexes saved earlier, so each saved index depends on how many lexems were inserted
        /// before it.
        /// </summary>
        public static List<Lexem> LexemTranslate(List<Lexem> sourceFileLexem, ConvertableLanguage sourceLang, ConvertableLanguage requiredLang)
        {
            // Appended to, but also edited with Insert and RemoveAt at saved positions; every
            // index kept in the locals below refers to this list and shifts meaning when something
            // is inserted before it.
            List<Lexem> returnFileLexems = new List<Lexem>();
            // Every target lexem is taken from this table by subtype through FindLexemWithSubType;
            // source lexems are never matched to the target by their text.
            List<Lexem> requiredLangLexems = requiredLang.MainLexems;
            // True while a declaration's names are being collected. It is set by a C type keyword
            // and by var or const blocks, and cleared at the declaration's end, at begin, or when
            // a bracket turns the declaration into an array or function.
            bool isVariableDef = false;
            // Output index where the collected declaration is written. Inserts that use it with ++
            // advance it, so several inserts in a row stay in source order instead of reversing.
            int variablesOutputLocation = 0;
            // Type of the declaration or header being read. C supplies it before the names, Pascal
            // and Basic after them. LexemSubType.any means no type has been read yet.
            LexemSubType currentTypeOfVariable = LexemSubType.any;
            // Names waiting until their declaration, parameter group or header is complete; each
            // flush writes them out in target form and clears the list.
            List<Lexem> variablesOutput = new List<Lexem>();
            // Filled only for a Pascal source bound for C at global level. Its names are typed
            // when their type keyword arrives and are declared inside main when the Pascal main
            // begin is reached, because C has no place for them before that.
            List<Lexem> variables = new List<Lexem>();
            // Insertion point for the next declaration, normally just past the last header
            // written. It is copied into variablesOutputLocation and arrayDefLocation whenever a
            // declaration starts.
            int languageLexemIndex = 0;
            // Set by a const block and cleared by a var block or begin; for a C target it adds the
            // const keyword and an '=' initializer built from variablesAssign.
            bool isConstDef = false;
            // True after '=' inside a declaration; lexems after it belong to the initializer and
            // must not join the name list.
            bool f_additionalDefinitions = false;
            // Non-variable lexems collected after '=' in a declaration, written only when a
            // constant declaration goes to C.
            List<Lexem> variablesAssign = new List<Lexem>();
            // True from an array declaration's '[' (or a Basic declaration's '(') to the end of
            // that declaration; constants met meanwhile are bounds, not values.
            bool f_isArrayDef = false;
            // Serves two purposes. In an array declaration it means the first dimension is already
            // written. After an end keyword it tells the next if, procedure or function keyword
            // that it only completes that closer and must not start anything.
            bool f_isDim = false;
            // Makes the '<' marking of global array names run once per array declaration, however
            // many bound constants follow.
            bool f_theSameAssign = false;
            // Output index where the pieces of an array declaration are inserted; ++ uses advance
            // it so the pieces stay in order.
            int arrayDefLocation = 0;
            // Number of '[' seen since the last reset: 1 means inside a first index, 2 or more a
            // further dimension of the same array.
            int f_squareStampleOpen = 0;
            // Counts of '(' and ')' since the last reset. In read and write calls a count of 1
            // identifies the call's own parentheses. In a Pascal subprogram header a ')' resets
            // the open count, so 0 means outside the parameter list.
            int f_stampleOpen = 0;
            int f_stampleClose = 0;
            // Bounds of the current dimension in the order read. After conversion for a target
            // without BGapInArr, [0] is the lower bound and [1] the element count.
            List<Lexem> arrayBounds = new List<Lexem>();
            // True from an if keyword until the header is closed by a block start or by Basic's
            // then.
            bool f_isIfStarted = false;
            // Used for a Basic target. 0 means no deferred if-closer, a positive value is the
            // output index where the end-if lexems or an else will go, and -1 means an else was
            // already inserted so the closer waits for the next block end.
            int f_indexPlaceForElse = 0;
            // True from a for keyword until the lexem that ends the source's for header; meanwhile
            // only operands are collected.
            bool f_isForLoop = false;
            // For-header operands in source order: the loop variable first, every other operand
            // re-marked as a constant for the template's constant slots.
            List<Lexem> forInitializingLexems = new List<Lexem>();
            // Loop variables of open for loops written for a Basic target; the block end of each
            // loop pops its variable so the next keyword can name it.
            Stack<Lexem> forVariables = new Stack<Lexem>();
            // -1 after a for loop was written for a non-Basic target, -2 once a next keyword was
            // met so that the variable after it is dropped, 0 otherwise.
            int f_forState = 0;
            // True from a while keyword until its header is closed; the header's ')' and block
            // start are added at that point.
            bool f_isRepeatStarted = false;
            // True inside a loop whose condition comes last, so a while or until met there ends
            // that loop rather than starting a new one.
            bool f_isRepeatFirstWord = false;
            // True while the closing condition of such a loop is written; it may be inverted, and
            // its ')' and the loop reset come at the statement end.
            bool f_isRepeatEndStarted = false; //until
            // Makes a Basic Do loop open its repeat keyword and block only once, at the first
            // newline after Do.
            bool f_isRepeatBlockOpened = false;
            // True after Basic's Do when no While followed, that is, a Do...Loop whose condition
            // sits at the end.
            bool f_isBasicDo = false;
            // Stack of pending closers for a Basic target, one character per open construct: 'i'
            // for if, 'f' for for, 'w' for while. Each block end consumes the last character, so
            // nested constructs are closed innermost first.
            string extraNotes = "";
            // True after an identifier in an ordinary statement, so the brackets or parentheses
            // that follow are read as an index or a call.
            bool f_isArrayIndex = false;
            // Return type of the subprogram being translated: any means the main program, typeVoid
            // a procedure, anything else a function.
            LexemSubType currentFunctionType = LexemSubType.any;
            // Block starts minus block ends. After a block end inside a subprogram, 0 means the
            // subprogram's own body has closed.
            int blockDepth = 0;
            // True while a subprogram header is read; its lexems are placed by the header branch
            // and never by the default emit.
            bool f_isSubprogramHeader = false;
            // Name of the current function. It turns an assignment to that name into return for C,
            // and return into such an assignment for Pascal; a fresh Lexem means none.
            Lexem functionName = new Lexem();
            // True from a program-start lexem until its header ends; every lexem in between is
            // dropped.
            bool f_isProgramHeader = false;
            // True once the main body has been opened for a Basic source, which has no explicit
            // main.
            bool f_isProgramStarted = false;
            // Set by read and write keywords until the statement ends; for a C target each
            // variable in them is preceded by format text.
            bool f_isReadVariable = false;
            bool f_isWriteVariable = false;
            // True between the quotes of a string inside read or write, so that words there are
            // text, not variables needing formats.
            bool f_stringOpen = false;
            // True when the write keyword came from writeln, so the C format text ends in a
            // newline escape.
            bool f_isWriteLn = false;
            // Output index saved when a string closes inside a C-bound read or write; a following
            // string variable's format is inserted there. 0 means nothing was saved.
            int f_writeLn = 0;
            // True after a preprocessor lexem until the newline; everything between is dropped.
            bool f_isPreProc = false;
            // True while a C scanf format string is skipped, up to and including the comma after
            // it.
            bool f_isScanfFormat = false;
            List<string> basicArrayNames = new List<string>(); // Basic's arrays, to tell an index from a call
            // True while a Basic array index written with parentheses is open, so its ')' is
            // written as ']'.
            bool f_isBasicIndex = false;
            // Every Variable-type lexem met, in order and with its type once known. Read and write
            // look a name's type up here, and the first entry with that name wins.
            List<Lexem> forFromTo = new List<Lexem>();
            // Each source lexem is handled once; continue means it was dropped or fully replaced,
            // otherwise it falls through to the default emit at the bottom.
            foreach (Lexem lexemsToConvert in sourceFileLexem)
            {
                // For a Basic source a newline ends a statement, so it is not passed through here
                // but goes on to the carriageReturn branch.
                if (lexemsToConvert.Content == "\n" && sourceLang.Name != "Basic") // если мы \n, то вставляем \n
                {
                    // A newline ends a preprocessor line, so the flag is cleared and the newline
                    // itself is kept.
                    if (f_isPreProc)
                        f_isPreProc = false;
                    returnFileLexems.Add(lexemsToConvert);
                }
                else
                {
                    // This is the deferred if-closer. An else from the source is inserted at the
                    // remembered index and the closer is postponed again. A space waits for the
                    // next lexem; any other lexem makes the remembered spot get "end if".
                    if (f_indexPlaceForElse > 0) // расставляем "лишний" end if
                    {
                        // A source else right after the if body: the target else goes in at the
                        // remembered index, ahead of anything appended since, and 'i' is pushed
                        // again so the block end after the else body writes the end-if lexems.
                        if (lexemsToConvert.SubType == LexemSubType.algElse)
                        {
                            returnFileLexems.Insert(f_indexPlaceForElse, FindLexemWithSubType(LexemSubType.algElse, requiredLangLexems));
                            f_indexPlaceForElse = -1;
                            extraNotes = extraNotes + "i";
                            continue;
                        }
                        else if (lexemsToConvert.SubType != LexemSubType.spaceSymbol)
                        {
                            // Any other lexem means the if had no else: the end, space and if
                            // lexems go in at the remembered spot, before whatever was appended
                            // since, and the deferral ends.
                            returnFileLexems.Insert(f_indexPlaceForElse, FindLexemWithSubType(LexemSubType.algEnd, requiredLangLexems));
                            returnFileLexems.Insert(f_indexPlaceForElse + 1, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                            returnFileLexems.Insert(f_indexPlaceForElse + 2, FindLexemWithSubType(LexemSubType.algIf, requiredLangLexems));
                            f_indexPlaceForElse = 0;
                        }
                    }

                    // рекрусия скобок (квадратных и круглых)
                    if (lexemsToConvert.SubType == LexemSubType.squareStampleOpen)
                        f_squareStampleOpen++;
                    else if (lexemsToConvert.SubType == LexemSubType.stampleOpenSymbol)
                        f_stampleOpen++;
                    else if (lexemsToConvert.SubType == LexemSubType.stampleCloseSymbol)
                        f_stampleClose++;
                    else if (lexemsToConvert.SubType == LexemSubType.blockStart)
                    {
                        // A block start ends any index context, so the '[' count restarts for the
                        // statements inside the block.
                        f_squareStampleOpen = 0;
                        blockDepth++;
                    }
                    else if (lexemsToConvert.SubType == LexemSubType.blockEnd)
                    {
                        blockDepth--;
                    }

                    // пропускаем заголовок программы
                    if (f_isProgramHeader)
                    {
                        // A header ended by a terminator, as in Pascal's "program test;", is
                        // dropped whole. A header ended by a block start keeps that block start in
                        // target form.
                        if (lexemsToConvert.SubType == LexemSubType.blockStart)
                        {
                            f_isProgramHeader = false;
                            // Clearing the declaration flag matters when a type keyword before the
                            // header had set it; otherwise the body's first names would be taken
                            // for declarations.
                            isVariableDef = false;
                            returnFileLexems.Add(FindLexemWithSubType(lexemsToConvert.SubType, requiredLangLexems));
                        }
                        else
                        {
                            if (lexemsToConvert.SubType == LexemSubType.endOfLine)
                            {
                                f_isProgramHeader = false;
                            }
                        }
                        continue;
                    }
                    // A preprocessor line is dropped lexem by lexem; the newline check at the top
                    // of the loop clears the flag and ends this.
                    if (f_isPreProc)
                        continue;
                    // Runs for each lexem until the main body is opened. It does not continue, so
                    // the lexem that triggers the opening is then translated normally after the
                    // inserted header.
                    if (sourceLang.Name == "Basic" && !f_isProgramStarted)
                    {
                        if(requiredLang.Name == "C")
                        {
                            // A Basic program has no explicit main. The first top-level word
                            // outside the functions and procedures opens "void main() {" in C.
                            // Variables collected before that point are then declared inside it.
                            if (lexemsToConvert.SubType != LexemSubType.function && lexemsToConvert.SubType != LexemSubType.procedure
                                && lexemsToConvert.Type != LexemType.Divider && !f_isSubprogramHeader && currentFunctionType == LexemSubType.any)
                            {
                                returnFileLexems.Add(FindLexemWithSubType(LexemSubType.typeVoid, requiredLangLexems));
                                returnFileLexems.Add(FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                returnFileLexems.Add(FindLexemWithSubType(LexemSubType.programStart, requiredLangLexems));
                                returnFileLexems.Add(FindLexemWithSubType(LexemSubType.stampleOpenSymbol, requiredLangLexems));
                                returnFileLexems.Add(FindLexemWithSubType(LexemSubType.stampleCloseSymbol, requiredLangLexems));
                                returnFileLexems.Add(new Lexem("\n", LexemType.Divider, LexemSubType.carriageReturn));
                                returnFileLexems.Add(FindLexemWithSubType(LexemSubType.blockStart, requiredLangLexems));
                                returnFileLexems.Add(new Lexem("\n", LexemType.Divider, LexemSubType.carriageReturn));
                                // Names gathered before this point are declared first. Each one
                                // also inserts a newline at variablesOutputLocation, earlier in
                                // the list, which shifts every later index by one.
                                if (variables.Count > 0)
                                {
                                    foreach (Lexem lexemTemp in variables)
                                    {
                                        returnFileLexems.Add(FindLexemWithSubType(lexemTemp.SubType, requiredLangLexems));
                                        returnFileLexems.Add(FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                        returnFileLexems.Add(new Lexem(lexemTemp.Content, LexemType.Variable, LexemSubType.variable));
                                        returnFileLexems.Add(FindLexemWithSubType(LexemSubType.endOfLine, requiredLangLexems));
                                        returnFileLexems.Add(FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                        returnFileLexems.Insert(variablesOutputLocation, new Lexem("\n", LexemType.Divider, LexemSubType.carriageReturn));
                                    }
                                    variables.Clear();
                                }
                                // Later declarations are inserted right after main's opening and
                                // the declarations just written.
                                languageLexemIndex = returnFileLexems.Count;
                                f_isProgramStarted = true;
                            }
                        }
                        else if (requiredLang.Name == "Pascal")
                        {
                            // A Basic source going to Pascal opens the main begin at the first
                            // word that is neither var nor part of a procedure or function. Two
                            // newlines are inserted at variablesOutputLocation around the begin.
                            if (lexemsToConvert.SubType != LexemSubType.varBlock && lexemsToConvert.SubType != LexemSubType.procedure
                                && lexemsToConvert.SubType != LexemSubType.function && lexemsToConvert.Type != LexemType.Divider
                                && !f_isSubprogramHeader && currentFunctionType == LexemSubType.any)
                            {
                                returnFileLexems.Insert(variablesOutputLocation, new Lexem("\n", LexemType.Divider, LexemSubType.carriageReturn));
                                returnFileLexems.Add(FindLexemWithSubType(LexemSubType.blockStart, requiredLangLexems));
                                returnFileLexems.Insert(variablesOutputLocation, new Lexem("\n", LexemType.Divider, LexemSubType.carriageReturn));
                                // Only the first qualifying word opens begin; after that the flag
                                // keeps this block from running again.
                                f_isProgramStarted = true;
                            }
                        }
                    }

                    if (lexemsToConvert.Type == LexemType.Variable) // если прочитанная лексема - переменная
                    {
                        // Every word the table does not know, identifier or literal, has Type
                        // Variable, so constants come through this branch too.
                        Lexem returnLexem = lexemsToConvert;
                        // A C type comes before its names. Pascal and Basic types come after them
                        // and are set in the VarType branch, so an earlier line's type is stale.
                        if (sourceLang.Name == "C" && !(currentTypeOfVariable == LexemSubType.any))
                        {
                            returnLexem.SubType = currentTypeOfVariable;
                        }
                        // Recorded before any branch, so names from headers, declarations and
                        // statements all enter the type table. Duplicates are kept; lookups take
                        // the first.
                        forFromTo.Add(returnLexem);

                        if (isVariableDef == true)
                        {
                            // Lexems after '=' in a declaration are not names and are skipped
                            // here.
                            if (f_additionalDefinitions == false)
                            {
                                // Global Pascal names bound for C go to variables, which is
                                // written inside main when the main begin arrives. Every other
                                // name waits in variablesOutput for the declaration's end.
                                if (currentFunctionType == LexemSubType.any
                                    && sourceLang.Name == "Pascal" && requiredLang.Name == "C")
                                    variables.Add(lexemsToConvert);
                                else
                                    variablesOutput.Add(lexemsToConvert);
                            }
                        }
                        else if (f_isArrayDef == true)
                        {
                            if (currentFunctionType == LexemSubType.any
                                && sourceLang.Name == "Pascal" && requiredLang.Name == "C" && f_theSameAssign == false)
                            {
                                // This runs once per array definition. The globals of this
                                // definition, not yet typed, get the '<' marker, so at main start
                                // the bound digits inserted next can be told apart from plain
                                // variables.
                                f_theSameAssign = true;
                                for (int j = 0; j < variables.Count; j++)
                                {
                                    if (variables[j].Type == LexemType.VarType)
                                        continue;
                                    Lexem buffer = variables[j];
                                    buffer.Content = "<" + variables[j].Content;
                                    variables.RemoveAt(j);
                                    variables.Insert(j, buffer);
                                }
                            }
                            // In an array declaration a constant is a bound; anything else is
                            // collected as a name.
                            if (lexemsToConvert.SubType == LexemSubType.constant)
                            {
                                if (variables.Count > 0)
                                {
                                    // дописываем границы массива к соответствующим переменным
                                    for (int l = 0; l < variables.Count; l++)
                                    {
                                        // Only '<'-marked array names take bounds, each followed
                                        // by a '.'. The first constant goes in at position 1, and
                                        // the second after the first '.' if only one is there.
                                        if (variables[l].Content[0] == '<')
                                        {
                                            // Content[1] is the character after '<'. For "<arr" it
                                            // is a letter, so constant 1 gives "<1.arr". For
                                            // "<1.arr" it is a digit and Split('.') gives two
                                            // parts, so constant 10 goes after the first '.',
                                            // giving "<1.10.arr". A third constant finds three
                                            // parts and changes nothing.
                                            if (!Char.IsDigit( variables[l].Content[1]))
                                            {
                                                Lexem buffer = variables[l];
                                                buffer.Content = buffer.Content.Insert(1, lexemsToConvert.Content + ".");
                                                variables.RemoveAt(l);
                                                variables.Insert(l, buffer);
                                            }
                                            else if (variables[l].Content.Split('.').Length == 2)
                                            {
                                                Lexem buffer = variables[l];
                                                buffer.Content = buffer.Content.Insert(buffer.Content.IndexOf('.') + 1, lexemsToConvert.Content + ".");
                                                variables.RemoveAt(l);
                                                variables.Insert(l, buffer);
                                            }
                                        }
                                    }
                                }

                                if (sourceLang.BGapInArr == true && requiredLang.BGapInArr == false && arrayBounds.Count > 0) // если нужно расчитать размерность для Basic -> C например
                                {
                                    // The target needs an element count rather than an upper
                                    // bound. The count is upper − lower + 1, so bounds 1 to 10
                                    // give 10. arrayBounds[0] must already hold the lower bound,
                                    // and the count is added after it.
                                    int dimension = Convert.ToInt32(lexemsToConvert.Content) - Convert.ToInt32(arrayBounds[0].Content) + 1;
                                    // Example: Pascal "[1..10]" arrives as constants 1 and 10. 1
                                    // is added as it is, then 10 − 1 + 1 = 10 is added, so
                                    // arrayBounds is [1, 10] and a C declaration later writes 1 +
                                    // 10 = 11. Without the conversion each constant is kept as
                                    // written. Convert.ToInt32 throws FormatException on a bound
                                    // that is not an integer.
                                    arrayBounds.Add(new Lexem(dimension.ToString(), LexemType.Variable, LexemSubType.constant));
                                }
                                else arrayBounds.Add(lexemsToConvert);
                            }
                            else
                            {
                                // A non-constant in an array declaration, such as the array's
                                // name, joins the other collected names.
                                variablesOutput.Add(lexemsToConvert);
                            }
                        }
                        else if (f_isForLoop)
                        {
                            // Inside a for header the operands are only collected; nothing is
                            // emitted until the header's last lexem arrives.
                            Lexem forLexem = lexemsToConvert;
                            if (CheckLexemContaining(LexemSubType.variable, forInitializingLexems))
                            {
                                // Example: C "for (i = 0; i < n; i++)" collects i, then 0 and n as
                                // constants; the later i's match the first variable and are
                                // skipped, leaving [i, 0, n].
                                if (FindLexemWithSubType(LexemSubType.variable, forInitializingLexems).Content == lexemsToConvert.Content)
                                    continue;
                                forLexem.SubType = LexemSubType.constant;
                            }
                            forInitializingLexems.Add(forLexem);
                        }
                        else if (f_isSubprogramHeader)
                        {
                            // Header names wait here for the header branch, which places the
                            // function name and each parameter.
                            variablesOutput.Add(lexemsToConvert);
                        }
                        else if (f_forState == -2)
                        {
                            // Drops the variable written after a next keyword, because the loop
                            // was already closed with a block end.
                            f_forState = 0;
                        }
                        else if (f_isReadVariable)
                        {
                            // For a C target each read variable is preceded by its format; none is
                            // added inside a string or an index.
                            if (requiredLang.Name == "C")
                            {
                                if (!f_stringOpen && f_squareStampleOpen == 0)
                                {
                                    LexemSubType variableType = LexemSubType.any;
                                    // The first entry with the same name supplies the type. The
                                    // result is "%s" for a string, or "%i", "%c", "%f" or "%lf" with
                                    // "&". A name of unknown type shows a message box and emits no
                                    // format.
                                    for (int i = 0; i < forFromTo.Count; i++)
                                    {
                                        if (forFromTo[i].Content == lexemsToConvert.Content)
                                        {
                                            variableType = forFromTo[i].SubType;
                                            break;
                                        }
                                    }
                                    switch (variableType)
                                    {
                                        case LexemSubType.typeString:
                                            returnFileLexems.Add(new Lexem("\"%s\", ", LexemType.Variable, LexemSubType.any));
                                            break;
                                        case LexemSubType.type32sInt:
                                            returnFileLexems.Add(new Lexem("\"%i\", &", LexemType.Variable, LexemSubType.any));
                                            break;
                                        case LexemSubType.typeChar:
                                            returnFileLexems.Add(new Lexem("\"%c\", &", LexemType.Variable, LexemSubType.any));
                                            break;
                                        case LexemSubType.type32Float:
                                            returnFileLexems.Add(new Lexem("\"%f\", &", LexemType.Variable, LexemSubType.any));
                                            break;
                                        case LexemSubType.type64Float:
                                            returnFileLexems.Add(new Lexem("\"%lf\", &", LexemType.Variable, LexemSubType.any));
                                            break;
                                        default:
                                            MessageBox.Show("fd");
                                            break;
                                    }
                                }
                            }
                            // scanf's format text from a C source is dropped.
                            if (sourceLang.Name == "C" && f_stringOpen)
                                continue;
                            // The variable, or any other word, is copied unchanged after its
                            // format.
                            returnFileLexems.Add(lexemsToConvert);
                        }
                        else if (f_isWriteVariable)
                        {
                            // Same lookup as for read, but without '&' and with "%f" for both
                            // float types; each variable gets its own quoted format piece ending
                            // in "\", ".
                            if (requiredLang.Name == "C")
                            {
                                if (!f_stringOpen && f_squareStampleOpen == 0)
                                {
                                    LexemSubType variableType = LexemSubType.any;
                                    for (int i = 0; i < forFromTo.Count; i++)
                                    {
                                        if (forFromTo[i].Content == lexemsToConvert.Content)
                                        {
                                            variableType = forFromTo[i].SubType;
                                            break;
                                        }
                                    }
                                    switch (variableType)
                                    {
                                        case LexemSubType.typeString:
                                            // The string format goes in at f_writeLn, the index
                                            // saved when the previous string literal closed, or is
                                            // appended when none closed. The other formats are
                                            // simply appended.
                                            returnFileLexems.Insert(f_writeLn > 0 ? f_writeLn : returnFileLexems.Count, new Lexem("\"%s", LexemType.Variable, LexemSubType.any));
                                            break;
                                        case LexemSubType.type32sInt:
                                            returnFileLexems.Add(new Lexem("\"%i", LexemType.Variable, LexemSubType.any));
                                            break;
                                        case LexemSubType.typeChar:
                                            returnFileLexems.Add(new Lexem("\"%c", LexemType.Variable, LexemSubType.any));
                                            break;
                                        case LexemSubType.type32Float:
                                        case LexemSubType.type64Float:
                                            returnFileLexems.Add(new Lexem("\"%f", LexemType.Variable, LexemSubType.any));
                                            break;
                                        default:
                                            MessageBox.Show("fd");
                                            break;
                                    }
                                    // Example: writeln(x) with x an integer gives the lexems
                                    // "\"%i", " \\n\", " and x, so the C text reads "%i \n", x.
                                    if (f_isWriteLn)
                                        returnFileLexems.Add(new Lexem(" \\n\", ", LexemType.Variable, LexemSubType.any));
                                    else
                                        returnFileLexems.Add(new Lexem("\", ", LexemType.Variable, LexemSubType.any));
                                }
                            }
                            // Words of a C format string that start with '%' are dropped.
                            if (sourceLang.Name == "C" && lexemsToConvert.Content[0] == '%')
                                continue;
                            returnFileLexems.Add(lexemsToConvert);
                        }
                        else
                        {
                            // The first identifier in a statement arms index handling and zeroes
                            // the '[' count, so only brackets after it count toward an index.
                            if (!f_isArrayIndex)
                            {
                                f_isArrayIndex = true;
                                f_squareStampleOpen = 0;
                            }
                            returnFileLexems.Add(lexemsToConvert);
                        }
                    }
                    else if (lexemsToConvert.Type == LexemType.VarType)
                    {
                        // Recorded for every source; only C opens a declaration here, since its
                        // type precedes the names it declares.
                        currentTypeOfVariable = lexemsToConvert.SubType;
                        if (sourceLang.Name == "C")
                        {
                            isVariableDef = true;
                            // The declaration's names will be written at the current insertion
                            // point once its terminator comes.
                            variablesOutputLocation = languageLexemIndex;
                        }
                        else
                        {
                            // Pascal and Basic give the type after the names, so every entry in
                            // the type table still typed as a plain variable takes it. Example:
                            // "a, b: integer" gives both a and b the integer type.
                            for (int i = 0; i < forFromTo.Count; i++)
                            {
                                if (forFromTo[i].SubType == LexemSubType.variable)
                                {
                                    Lexem buffer = forFromTo[i];
                                    buffer.SubType = currentTypeOfVariable;
                                    forFromTo.RemoveAt(i);
                                    forFromTo.Insert(i, buffer);
                                }
                            }
                            // At global level the entries of variables not yet typed take this
                            // type and become VarType; from then on they count as part of an
                            // earlier declaration.
                            if (currentFunctionType == LexemSubType.any)
                            {
                                for (int i = 0; i < variables.Count; i++)
                                {
                                    if (!(variables[i].Type == LexemType.VarType))
                                    {
                                        Lexem buffer = variables[i];
                                        variables.RemoveAt(i);
                                        buffer.SubType = lexemsToConvert.SubType;
                                        buffer.Type = LexemType.VarType;
                                        variables.Insert(i, buffer);
                                    }
                                }
                            }
                        }
                    }
                    else if (lexemsToConvert.SubType == LexemSubType.algFor)
                    {
                        // The for keyword is not emitted; the whole header is written from the
                        // target's ForLoopLexems template when it ends.
                        f_isForLoop = true;
                    }
                    else if (lexemsToConvert.SubType == LexemSubType.algIf)
                    {
                        // After an end keyword this if only completes the closer; the block end
                        // was already written when end was read.
                        if (f_isDim)
                        {
                            f_isDim = false;
                        }
                        else
                        {
                            f_isIfStarted = true;
                            returnFileLexems.Add(FindLexemWithSubType(LexemSubType.algIf, requiredLangLexems));
                            returnFileLexems.Add(FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                            // Targets with BStrictlyStamples get the condition in parentheses; ')'
                            // is added when the header closes.
                            if (requiredLang.BStrictlyStamples != false)
                            {
                                returnFileLexems.Add(FindLexemWithSubType(LexemSubType.stampleOpenSymbol,
                                    requiredLangLexems));
                            }
                        }
                    }
                    else if (lexemsToConvert.SubType == LexemSubType.algEnd)
                    {
                        // An end keyword always becomes a block end; the word after it (if,
                        // procedure or function) is absorbed through f_isDim.
                        f_isDim = true;
                        returnFileLexems.Add(new Lexem("\n", LexemType.Divider, LexemSubType.carriageReturn));
                        returnFileLexems.Add(FindLexemWithSubType(LexemSubType.blockEnd, requiredLangLexems));
                        returnFileLexems.Add(new Lexem("\n", LexemType.Divider, LexemSubType.carriageReturn));
                    }
                    else if (lexemsToConvert.SubType == LexemSubType.algWhile)
                    {
                        // Inside a loop whose condition comes last, while is that closing
                        // condition: the body's block is closed and the target's loop-end keyword
                        // written.
                        if (f_isRepeatFirstWord)
                        {
                            if (requiredLang.BStrictlyBlockInRepeat != false)
                            {
                                returnFileLexems.Add(FindLexemWithSubType(LexemSubType.blockEnd, requiredLangLexems));
                                returnFileLexems.Add(new Lexem("\n", LexemType.Divider, LexemSubType.any));
                            }
                            // Lets the condition below be inverted when the two languages'
                            // BInversedRepeat differ.
                            f_isRepeatEndStarted = true;
                            if (requiredLang.Name == "Basic")
                            {
                                returnFileLexems.Add(FindLexemWithSubType(LexemSubType.algLoop, requiredLangLexems));
                                returnFileLexems.Add(FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                            }
                            returnFileLexems.Add(FindLexemWithSubType(LexemSubType.algUntil, requiredLangLexems));
                            if (requiredLang.BStrictlyStamples != false)
                            {
                                returnFileLexems.Add(FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                returnFileLexems.Add(FindLexemWithSubType(LexemSubType.stampleOpenSymbol,
                                    requiredLangLexems));
                            }
                        }
                        else
                        {
                            // A loop with its condition first; the header closes at the block
                            // start, or at the newline for a Basic source.
                            f_isRepeatStarted = true;
                            returnFileLexems.Add(FindLexemWithSubType(LexemSubType.algWhile, requiredLangLexems));
                            if (requiredLang.BStrictlyStamples != false)
                            {
                                returnFileLexems.Add(FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                returnFileLexems.Add(FindLexemWithSubType(LexemSubType.stampleOpenSymbol,
                                    requiredLangLexems));
                            }
                            // Basic's "Do While" is an ordinary while loop, not a Do...Loop, so
                            // the Do flag is cleared.
                            if (sourceLang.Name == "Basic")
                                f_isBasicDo = false;
                        }
                    }
                    else if (lexemsToConvert.SubType == LexemSubType.algRepeat)
                    {
                        f_isRepeatFirstWord = true;
                        // A Basic target opens this loop with its do keyword, other targets with
                        // their repeat keyword.
                        if (requiredLang.Name == "Basic")
                            returnFileLexems.Add(FindLexemWithSubType(LexemSubType.algDo, requiredLangLexems));
                        else
                            returnFileLexems.Add(FindLexemWithSubType(LexemSubType.algRepeat, requiredLangLexems));
                        // Targets with BStrictlyBlockInRepeat wrap the loop body in a block.
                        if (requiredLang.BStrictlyBlockInRepeat != false)
                        {
                            returnFileLexems.Add(new Lexem("\n", LexemType.Divider, LexemSubType.any));
                            returnFileLexems.Add(FindLexemWithSubType(LexemSubType.blockStart, requiredLangLexems));
                        }
                    }
                    else if (lexemsToConvert.SubType == LexemSubType.algUntil)
                    {
                        // The closing until of a repeat: the body's block, if any, is closed, then
                        // the target's loop-end keyword is written.
                        if (requiredLang.BStrictlyBlockInRepeat != false)
                        {
                            returnFileLexems.Add(FindLexemWithSubType(LexemSubType.blockEnd, requiredLangLexems));
                            returnFileLexems.Add(new Lexem("\n", LexemType.Divider, LexemSubType.any));
                        }
                        if (requiredLang.Name == "Basic")
                        {
                            returnFileLexems.Add(FindLexemWithSubType(LexemSubType.algLoop, requiredLangLexems));
                            returnFileLexems.Add(FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                        }
                        returnFileLexems.Add(FindLexemWithSubType(LexemSubType.algUntil, requiredLangLexems));
                        if (requiredLang.BStrictlyStamples != false)
                        {
                            returnFileLexems.Add(FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                            returnFileLexems.Add(FindLexemWithSubType(LexemSubType.stampleOpenSymbol,
                                requiredLangLexems));
                        }
                        // The condition follows; its ')' and the reset of the loop flags come at
                        // the statement end.
                        f_isRepeatEndStarted = true;
                    }
                    else
                    {
                        if (lexemsToConvert.SubType == LexemSubType.algDo)
                        {
                            // Basic's Do is dropped here; the loop opens at the next newline
                            // unless While follows.
                            if (sourceLang.Name == "Basic")
                            {
                                f_isBasicDo = true;
                                continue;
                            }
                        }
                        else if (lexemsToConvert.SubType == LexemSubType.varBlock)
                        {
                            // A var block: names are collected until begin, and their declarations
                            // go at the current insertion point.
                            isConstDef = false;
                            isVariableDef = true;
                            variablesOutputLocation = languageLexemIndex;
                            continue;
                        }
                        else if (lexemsToConvert.SubType == LexemSubType.constDef)
                        {
                            // A const block works like var but marks the declarations as constant.
                            isConstDef = true;
                            isVariableDef = true;
                            variablesOutputLocation = languageLexemIndex;
                            continue;
                        }
                        else if (lexemsToConvert.SubType == LexemSubType.algWend)
                        {
                            // Basic's Wend closes the while body with a block end.
                            returnFileLexems.Add(FindLexemWithSubType(LexemSubType.blockEnd, requiredLangLexems));
                            continue;
                        }
                        else if (lexemsToConvert.SubType == LexemSubType.endOfLine) // вот тут прям завершаем переменные
                        {
                            // A terminator ends any read or write statement and forgets a saved
                            // format position.
                            f_isReadVariable = false;
                            f_isWriteVariable = false;
                            f_writeLn = 0;
                            if (isVariableDef)
                            {
                                if (sourceLang.Name == "C")
                                {
                                    // C "int a, b;" to Pascal: each name gets its own "name : type
                                    // ; " run at the insertion point.
                                    if (requiredLang.Name == "Pascal")
                                    {
                                        foreach (Lexem variableLexem in variablesOutput)
                                        {
                                            returnFileLexems.Insert(variablesOutputLocation++, variableLexem);
                                            returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.colonSymbol, requiredLangLexems));
                                            returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(currentTypeOfVariable, requiredLangLexems));
                                            returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.endOfLine, requiredLangLexems));
                                            returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                        }
                                    }
                                    else if (requiredLang.Name == "Basic")
                                    {
                                        // To Basic each name gets its own line: the var-block
                                        // keyword, the name, the logicAs lexem and the type.
                                        foreach (Lexem variableLexem in variablesOutput)
                                        {
                                            returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.varBlock, requiredLangLexems));
                                            returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                            returnFileLexems.Insert(variablesOutputLocation++, variableLexem);
                                            returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                            returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.logicAs, requiredLangLexems));
                                            returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                            returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(currentTypeOfVariable, requiredLangLexems));
                                            returnFileLexems.Insert(variablesOutputLocation++, new Lexem("\n", LexemType.Divider, LexemSubType.any));
                                        }
                                    }
                                    // The C terminator itself is dropped here; the declaration has
                                    // been written in full.
                                    currentTypeOfVariable = LexemSubType.any;
                                    isVariableDef = false;
                                    variablesOutput.Clear();
                                    continue;
                                }
                                if (sourceLang.Name == "Pascal")
                                {
                                    // Inside a function a Pascal declaration becomes one C line:
                                    // optional const, type, names joined by commas, optional
                                    // initializer, terminator. Global ones went to variables
                                    // instead.
                                    if (requiredLang.Name == "C" && currentFunctionType != LexemSubType.any)
                                    {
                                        // insertLocation is a copy, so variablesOutputLocation
                                        // stays put; the function's '{' inserted there at begin
                                        // therefore lands before these declarations.
                                        int insertLocation = variablesOutputLocation;
                                        if (isConstDef)
                                        {
                                            returnFileLexems.Insert(insertLocation++, FindLexemWithSubType(LexemSubType.constDef, requiredLangLexems));
                                            returnFileLexems.Insert(insertLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                        }
                                        returnFileLexems.Insert(insertLocation++, FindLexemWithSubType(currentTypeOfVariable, requiredLangLexems));
                                        returnFileLexems.Insert(insertLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                        for (int i = 0; i < variablesOutput.Count; i++)
                                        {
                                            returnFileLexems.Insert(insertLocation++, variablesOutput[i]);
                                            if (i != variablesOutput.Count - 1)
                                            {
                                                returnFileLexems.Insert(insertLocation++, FindLexemWithSubType(LexemSubType.commaSymbol, requiredLangLexems));
                                                returnFileLexems.Insert(insertLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                            }
                                        }
                                        if (isConstDef)
                                        {
                                            returnFileLexems.Insert(insertLocation++, FindLexemWithSubType(LexemSubType.logicAssign, requiredLangLexems));
                                            returnFileLexems.Insert(insertLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                            // The initializer is emitted in source order.
                                            foreach (Lexem assignLexem in variablesAssign)
                                            {
                                                returnFileLexems.Insert(insertLocation++, assignLexem);
                                            }
                                        }
                                        // The source terminator's subtype yields the target's
                                        // terminator.
                                        returnFileLexems.Insert(insertLocation++, FindLexemWithSubType(lexemsToConvert.SubType, requiredLangLexems));
                                        returnFileLexems.Insert(insertLocation, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                    }
                                    else if (requiredLang.Name == "Basic")
                                    {
                                        foreach (Lexem variableLexem in variablesOutput)
                                        {
                                            returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.varBlock, requiredLangLexems));
                                            returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                            returnFileLexems.Insert(variablesOutputLocation++, variableLexem);
                                            returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                            returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.logicAs, requiredLangLexems));
                                            returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                            returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(currentTypeOfVariable, requiredLangLexems));
                                            returnFileLexems.Insert(variablesOutputLocation++, new Lexem("\n", LexemType.Divider, LexemSubType.any));
                                        }
                                    }
                                    // Still inside the var block, so isVariableDef stays set for
                                    // the next declaration line.
                                    f_additionalDefinitions = false;
                                    variablesAssign.Clear();
                                    variablesOutput.Clear();
                                    continue;
                                }
                                variablesOutputLocation = languageLexemIndex;
                            }
                            else
                            {
                                // An array declaration ends here and is written in full for the
                                // target.
                                if (f_isArrayDef)
                                {
                                    // One dimension: one whole declaration per collected name.
                                    if (!f_isDim)
                                    {
                                        foreach (Lexem variableLexem in variablesOutput)
                                        {
                                            switch (requiredLang.Name)
                                            {
                                                case "C":
                                                    // Example: arrayBounds [1, 10] gives "type name[11];
                                                    // ". Both entries must exist at this point.
                                                    returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(currentTypeOfVariable, requiredLangLexems));
                                                    returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                    returnFileLexems.Insert(variablesOutputLocation++, variableLexem);
                                                    returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.squareStampleOpen, requiredLangLexems));
                                                    // The size is the lower bound plus the count.
                                                    returnFileLexems.Insert(variablesOutputLocation++, new Lexem((Convert.ToInt32(arrayBounds[0].Content)
                                                        + Convert.ToInt32(arrayBounds[1].Content)).ToString(), LexemType.Variable, LexemSubType.constant));
                                                    returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.squareStampleClose, requiredLangLexems));
                                                    returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.endOfLine, requiredLangLexems));
                                                    returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                    break;
                                                case "Pascal":
                                                    // Example: C "int a[10];" leaves arrayBounds [10]
                                                    // and gives "a: array[1..10] of" followed by the
                                                    // type; Pascal arrays here start at 1.
                                                    returnFileLexems.Insert(variablesOutputLocation++, variableLexem);
                                                    returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.colonSymbol, requiredLangLexems));
                                                    returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.arrayType, requiredLangLexems));
                                                    returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.squareStampleOpen, requiredLangLexems));
                                                    returnFileLexems.Insert(variablesOutputLocation++, new Lexem("1", LexemType.Variable, LexemSubType.constant));
                                                    returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.arrayRange, requiredLangLexems));
                                                    returnFileLexems.Insert(variablesOutputLocation++, arrayBounds[0]);
                                                    returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.squareStampleClose, requiredLangLexems));
                                                    returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                    returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.algOf, requiredLangLexems));
                                                    returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                    returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(currentTypeOfVariable, requiredLangLexems));
                                                    returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.endOfLine, requiredLangLexems));
                                                    returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                    break;
                                                case "Basic":
                                                    // A Basic target declares from 1 to the last bound,
                                                    // in parentheses after the name.
                                                    returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.varBlock, requiredLangLexems));
                                                    returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                    returnFileLexems.Insert(variablesOutputLocation++, variableLexem);
                                                    returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.stampleOpenSymbol, requiredLangLexems));
                                                    returnFileLexems.Insert(variablesOutputLocation++, new Lexem("1", LexemType.Variable, LexemSubType.constant));
                                                    returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                    returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.algTo, requiredLangLexems));
                                                    returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                    returnFileLexems.Insert(variablesOutputLocation++, arrayBounds[arrayBounds.Count - 1]);
                                                    returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.stampleCloseSymbol, requiredLangLexems));
                                                    returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                    returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.logicAs, requiredLangLexems));
                                                    returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                    returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(currentTypeOfVariable, requiredLangLexems));
                                                    returnFileLexems.Insert(variablesOutputLocation++, new Lexem("\n", LexemType.Divider, LexemSubType.carriageReturn));
                                                    break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Several dimensions: earlier ones were written at each
                                        // separator; this adds the last dimension and the line's
                                        // end at arrayDefLocation.
                                        switch (requiredLang.Name)
                                        {
                                            case "C":
                                                returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.squareStampleOpen, requiredLangLexems));
                                                returnFileLexems.Insert(arrayDefLocation++, arrayBounds[1]);
                                                returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.squareStampleClose, requiredLangLexems));
                                                returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.endOfLine, requiredLangLexems));
                                                returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                returnFileLexems.Insert(variablesOutputLocation, FindLexemWithSubType(currentTypeOfVariable, requiredLangLexems));
                                                returnFileLexems.Insert(languageLexemIndex + 1, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                break;
                                            case "Pascal":
                                                returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.commaSymbol, requiredLangLexems));
                                                returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                returnFileLexems.Insert(arrayDefLocation++, new Lexem("1", LexemType.Variable, LexemSubType.constant));
                                                returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.arrayRange, requiredLangLexems));
                                                returnFileLexems.Insert(arrayDefLocation++, arrayBounds[0]);
                                                returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.squareStampleClose, requiredLangLexems));
                                                returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.algOf, requiredLangLexems));
                                                returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(currentTypeOfVariable, requiredLangLexems));
                                                returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.endOfLine, requiredLangLexems));
                                                returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                break;
                                            case "Basic":
                                                returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.commaSymbol, requiredLangLexems));
                                                returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                returnFileLexems.Insert(arrayDefLocation++, new Lexem("1", LexemType.Variable, LexemSubType.constant));
                                                returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.algTo, requiredLangLexems));
                                                returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                returnFileLexems.Insert(arrayDefLocation++, arrayBounds[arrayBounds.Count - 1]);
                                                returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.stampleCloseSymbol, requiredLangLexems));
                                                returnFileLexems.Insert(arrayDefLocation++, new Lexem("\n", LexemType.Divider, LexemSubType.carriageReturn));
                                                returnFileLexems.Insert(languageLexemIndex + 4, FindLexemWithSubType(currentTypeOfVariable, requiredLangLexems));
                                                returnFileLexems.Insert(languageLexemIndex + 5, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                break;
                                        }
                                        // Array state is reset so the next declaration starts
                                        // clean.
                                        f_squareStampleOpen = 0;
                                        arrayDefLocation = languageLexemIndex;
                                        f_isDim = false;
                                    }
                                    f_isArrayDef = false;
                                    f_theSameAssign = false;
                                    // A Pascal array sits in a var block, so name collection
                                    // resumes for the next line.
                                    if (sourceLang.Name == "Pascal")
                                    {
                                        isVariableDef = true;
                                        variablesOutputLocation = languageLexemIndex;
                                    }
                                    variablesOutput.Clear();
                                    arrayBounds.Clear();
                                    continue;
                                }
                                // End of a loop's closing condition: its ')' is added if the
                                // target needs one and the loop state clears.
                                if (f_isRepeatEndStarted)
                                {
                                    if (requiredLang.BStrictlyStamples != false)
                                    {
                                        returnFileLexems.Add(FindLexemWithSubType(LexemSubType.stampleCloseSymbol, requiredLangLexems));
                                    }
                                    f_isRepeatFirstWord = false;
                                    f_isRepeatBlockOpened = false;
                                    f_isRepeatEndStarted = false;
                                }
                                else if (f_isProgramHeader)
                                {
                                    f_isProgramHeader = false;
                                    continue;
                                }
                            }
                            // A statement end closes any index context.
                            f_isArrayIndex = false;
                        }
                        else if (lexemsToConvert.SubType == LexemSubType.carriageReturn)
                        {
                            // Computed before the read or write closer below adds ')', so it
                            // reflects the source line: a line ending in ')' or ']' outside a
                            // header counts as a finished statement.
                            bool f_isStatementClosed = !f_isSubprogramHeader && returnFileLexems.Count > 0
                                && (returnFileLexems[returnFileLexems.Count - 1].SubType == LexemSubType.stampleCloseSymbol
                                    || returnFileLexems[returnFileLexems.Count - 1].SubType == LexemSubType.squareStampleClose);
                            // Basic read and write statements lack parentheses; the ')' and
                            // terminator are added at the line's end.
                            if (f_isReadVariable || f_isWriteVariable)
                            {
                                returnFileLexems.Add(FindLexemWithSubType(LexemSubType.stampleCloseSymbol, requiredLangLexems));
                                returnFileLexems.Add(FindLexemWithSubType(LexemSubType.endOfLine, requiredLangLexems));
                                f_isReadVariable = false;
                                f_isWriteVariable = false;
                                f_writeLn = 0;
                            }
                            // A Basic declaration: the collected names are declared at
                            // variablesOutputLocation in target form.
                            if (isVariableDef)
                            {
                                if (requiredLang.Name == "Pascal")
                                {
                                    foreach (Lexem variableLexem in variablesOutput)
                                    {
                                        returnFileLexems.Insert(variablesOutputLocation++, variableLexem);
                                        returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.colonSymbol, requiredLangLexems));
                                        returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(currentTypeOfVariable, requiredLangLexems));
                                        returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.endOfLine, requiredLangLexems));
                                        returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                    }
                                }
                                else if (requiredLang.Name == "C")
                                {
                                    int insertLocation = variablesOutputLocation;
                                    if (isConstDef)
                                    {
                                        returnFileLexems.Insert(insertLocation++, FindLexemWithSubType(LexemSubType.constDef, requiredLangLexems));
                                        returnFileLexems.Insert(insertLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                    }
                                    returnFileLexems.Insert(insertLocation++, FindLexemWithSubType(currentTypeOfVariable, requiredLangLexems));
                                    returnFileLexems.Insert(insertLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                    for (int i = 0; i < variablesOutput.Count; i++)
                                    {
                                        returnFileLexems.Insert(insertLocation++, variablesOutput[i]);
                                        if (i != variablesOutput.Count - 1)
                                        {
                                            returnFileLexems.Insert(insertLocation++, FindLexemWithSubType(LexemSubType.commaSymbol, requiredLangLexems));
                                            returnFileLexems.Insert(insertLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                        }
                                    }
                                    if (isConstDef)
                                    {
                                        returnFileLexems.Insert(insertLocation++, FindLexemWithSubType(LexemSubType.logicAssign, requiredLangLexems));
                                        returnFileLexems.Insert(insertLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                        foreach (Lexem assignLexem in variablesAssign)
                                        {
                                            returnFileLexems.Insert(insertLocation++, assignLexem);
                                        }
                                    }
                                    returnFileLexems.Insert(insertLocation++, FindLexemWithSubType(lexemsToConvert.SubType, requiredLangLexems));
                                    returnFileLexems.Insert(insertLocation++, FindLexemWithSubType(LexemSubType.endOfLine, requiredLangLexems));
                                }
                                // The newline is kept after the declaration.
                                isVariableDef = false;
                                variablesOutput.Clear();
                                returnFileLexems.Add(lexemsToConvert);
                                continue;
                            }
                            if (f_isArrayDef)
                            {
                                // The C array size is one past the upper bound.
                                if (!f_isDim)
                                {
                                    foreach (Lexem variableLexem in variablesOutput)
                                    {
                                        switch (requiredLang.Name)
                                        {
                                            case "C":
                                                returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(currentTypeOfVariable, requiredLangLexems));
                                                returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                returnFileLexems.Insert(arrayDefLocation++, variableLexem);
                                                returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.squareStampleOpen, requiredLangLexems));
                                                // The C array size is the lower bound plus the
                                                // count, one past the upper bound, so the source's
                                                // indices stay valid: 1 To 5 gives 6. A single
                                                // bound is the upper one over 0: (10) gives 11.
                                                // The contents must parse as Int32, or Convert
                                                // throws FormatException.
                                                Lexem arraySize = new Lexem()
                                                {
                                                    Content = (Convert.ToInt32(arrayBounds[0].Content) +
                                                        (arrayBounds.Count > 1 ? Convert.ToInt32(arrayBounds[1].Content) : 1)).ToString(),
                                                    Type = LexemType.Variable,
                                                    SubType = LexemSubType.constant,
                                                    Ambiguousity = "single"
                                                };
                                                returnFileLexems.Insert(arrayDefLocation++, arraySize);
                                                returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.squareStampleClose, requiredLangLexems));
                                                returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.endOfLine, requiredLangLexems));
                                                returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                break;
                                            case "Pascal":
                                                returnFileLexems.Insert(arrayDefLocation++, variableLexem);
                                                returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.colonSymbol, requiredLangLexems));
                                                returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.arrayType, requiredLangLexems));
                                                returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.squareStampleOpen, requiredLangLexems));
                                                returnFileLexems.Insert(arrayDefLocation++, new Lexem("1", LexemType.Variable, LexemSubType.constant));
                                                returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.arrayRange, requiredLangLexems));
                                                returnFileLexems.Insert(arrayDefLocation++, arrayBounds[arrayBounds.Count - 1]);
                                                returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.squareStampleClose, requiredLangLexems));
                                                returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.algOf, requiredLangLexems));
                                                returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(currentTypeOfVariable, requiredLangLexems));
                                                returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.endOfLine, requiredLangLexems));
                                                returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                break;
                                        }
                                    }
                                }
                                else
                                {
                                    switch (requiredLang.Name)
                                    {
                                        case "C":
                                            returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.squareStampleOpen, requiredLangLexems));
                                            returnFileLexems.Insert(arrayDefLocation++, arrayBounds[1]);
                                            returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.squareStampleClose, requiredLangLexems));
                                            returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.endOfLine, requiredLangLexems));
                                            returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                            returnFileLexems.Insert(variablesOutputLocation, FindLexemWithSubType(currentTypeOfVariable, requiredLangLexems));
                                            returnFileLexems.Insert(variablesOutputLocation + 1, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                            break;
                                        case "Pascal":
                                            returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.commaSymbol, requiredLangLexems));
                                            returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                            returnFileLexems.Insert(arrayDefLocation++, new Lexem("1", LexemType.Variable, LexemSubType.constant));
                                            returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.arrayRange, requiredLangLexems));
                                            returnFileLexems.Insert(arrayDefLocation++, arrayBounds[arrayBounds.Count - 1]);
                                            returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.squareStampleClose, requiredLangLexems));
                                            returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                            returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.algOf, requiredLangLexems));
                                            returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                            returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(currentTypeOfVariable, requiredLangLexems));
                                            returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.endOfLine, requiredLangLexems));
                                            returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                            break;
                                    }
                                    f_squareStampleOpen = 0;
                                    arrayDefLocation = languageLexemIndex;
                                    f_isDim = false;
                                }
                                f_isArrayDef = false;
                                variablesOutput.Clear();
                                arrayBounds.Clear();
                                returnFileLexems.Add(lexemsToConvert);
                                continue;
                            }
                            // For a Basic source the while header ends at the newline: the
                            // condition is closed with ')' or followed by the target's do, then a
                            // block opens.
                            if (f_isRepeatStarted)
                            {
                                if (requiredLang.BStrictlyStamples)
                                    returnFileLexems.Add(FindLexemWithSubType(LexemSubType.stampleCloseSymbol, requiredLangLexems));
                                else if (requiredLang.BNeedCloser)
                                {
                                    returnFileLexems.Add(FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                    returnFileLexems.Add(FindLexemWithSubType(LexemSubType.algDo, requiredLangLexems));
                                }
                                returnFileLexems.Add(new Lexem("\n", LexemType.Divider, LexemSubType.carriageReturn));
                                returnFileLexems.Add(FindLexemWithSubType(LexemSubType.blockStart, requiredLangLexems));
                                returnFileLexems.Add(new Lexem("\n", LexemType.Divider, LexemSubType.carriageReturn));
                                f_isRepeatStarted = false;
                            }
                            else
                            {
                                // A line inside a Do...Loop body.
                                if (f_isBasicDo)
                                {
                                    // A terminator is added only after a real statement lexem. It
                                    // is never added after a space, a newline, a block brace, an
                                    // else or another Divider lexem. A
                                    // closing bracket outside a subprogram header ends a
                                    // statement and gets one.
                                    if (returnFileLexems.Count > 0
                                        && (returnFileLexems[returnFileLexems.Count - 1].Type != LexemType.Divider || f_isStatementClosed)
                                        && returnFileLexems[returnFileLexems.Count - 1].SubType != LexemSubType.spaceSymbol
                                        && returnFileLexems[returnFileLexems.Count - 1].Content != "\n"
                                        && returnFileLexems[returnFileLexems.Count - 1].SubType != LexemSubType.blockStart
                                        && returnFileLexems[returnFileLexems.Count - 1].SubType != LexemSubType.blockEnd
                                        && returnFileLexems[returnFileLexems.Count - 1].SubType != LexemSubType.algElse)
                                    {
                                        returnFileLexems.Add(FindLexemWithSubType(LexemSubType.endOfLine, requiredLangLexems));
                                    }
                                    returnFileLexems.Add(lexemsToConvert);
                                    // A Basic "do" loop is rendered once as "repeat", newline,
                                    // and block start, newline when the target requires a block
                                    // in repeat.
                                    if (!f_isRepeatBlockOpened)
                                    {
                                        returnFileLexems.Add(FindLexemWithSubType(LexemSubType.algRepeat, requiredLangLexems));
                                        // The current newline lexem is reused as the line break
                                        // after the repeat keyword and after the block start.
                                        returnFileLexems.Add(lexemsToConvert);
                                        if (requiredLang.BStrictlyBlockInRepeat)
                                        {
                                            returnFileLexems.Add(FindLexemWithSubType(LexemSubType.blockStart, requiredLangLexems));
                                            returnFileLexems.Add(lexemsToConvert);
                                        }
                                        f_isRepeatBlockOpened = true;
                                    }
                                    continue;
                                }
                                if (f_isRepeatEndStarted)
                                {
                                    if (requiredLang.BStrictlyStamples != false)
                                    {
                                        returnFileLexems.Add(FindLexemWithSubType(LexemSubType.stampleCloseSymbol, requiredLangLexems));
                                        // Marks the line finished, so the ')' just added still
                                        // gets a terminator below.
                                        f_isStatementClosed = true;
                                    }
                                    f_isRepeatFirstWord = false;
                                    f_isRepeatBlockOpened = false;
                                    f_isRepeatEndStarted = false;
                                }
                            }
                            // Example: "x = 5" ends with the constant 5, so a terminator is added;
                            // a line whose output ends with a newline or a block start gets none.
                            if (returnFileLexems.Count > 0
                                && (returnFileLexems[returnFileLexems.Count - 1].Type != LexemType.Divider || f_isStatementClosed)
                                && returnFileLexems[returnFileLexems.Count - 1].SubType != LexemSubType.spaceSymbol
                                && returnFileLexems[returnFileLexems.Count - 1].Content != "\n"
                                && returnFileLexems[returnFileLexems.Count - 1].SubType != LexemSubType.blockStart
                                && returnFileLexems[returnFileLexems.Count - 1].SubType != LexemSubType.blockEnd
                                && returnFileLexems[returnFileLexems.Count - 1].SubType != LexemSubType.algElse)
                            {
                                returnFileLexems.Add(FindLexemWithSubType(LexemSubType.endOfLine, requiredLangLexems));
                            }
                            // The newline is appended here because a Basic newline skipped the
                            // pass-through at the top of the loop.
                            returnFileLexems.Add(new Lexem("\n", LexemType.Divider, LexemSubType.carriageReturn));
                        }
                        else if (lexemsToConvert.SubType == LexemSubType.blockStart)
                        {
                            // A Pascal begin: the declarations before it are finished.
                            if (sourceLang.Name == "Pascal")
                            {
                                isVariableDef = false;
                                isConstDef = false;
                                // blockDepth has already been incremented, so 1 is a begin at the
                                // outermost level: the main program or a subprogram body.
                                if (requiredLang.Name == "C" && blockDepth == 1)
                                {
                                    // начало основной программы
                                    if (currentFunctionType == LexemSubType.any)
                                    {
                                        // C needs an explicit main; it is written at the Pascal
                                        // main begin, followed by the held global declarations.
                                        returnFileLexems.Add(FindLexemWithSubType(LexemSubType.typeVoid, requiredLangLexems));
                                        returnFileLexems.Add(FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                        returnFileLexems.Add(FindLexemWithSubType(LexemSubType.programStart, requiredLangLexems));
                                        returnFileLexems.Add(FindLexemWithSubType(LexemSubType.stampleOpenSymbol, requiredLangLexems));
                                        returnFileLexems.Add(FindLexemWithSubType(LexemSubType.stampleCloseSymbol, requiredLangLexems));
                                        returnFileLexems.Add(new Lexem("\n", LexemType.Divider, LexemSubType.carriageReturn));
                                        returnFileLexems.Add(FindLexemWithSubType(lexemsToConvert.SubType, requiredLangLexems));
                                        returnFileLexems.Add(new Lexem("\n", LexemType.Divider, LexemSubType.carriageReturn));
                                        if (variables.Count > 0)
                                        {
                                            foreach (Lexem lexemTemp in variables)
                                            {
                                                // A '<' prefix marks a global array collected from a
                                                // Pascal source. Its content has the form '<', first
                                                // bound, '.', second bound, '.', name. For example,
                                                // "<1.10.arr" gives the name "arr" and the size
                                                // 10+1 = 11, one past the upper bound.
                                                if(lexemTemp.Content[0] == '<')
                                                {
                                                    string[] bounds = lexemTemp.Content.Substring(1).Split('.');
                                                    returnFileLexems.Add(FindLexemWithSubType(lexemTemp.SubType, requiredLangLexems));
                                                    returnFileLexems.Add(FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                    // bounds[2] is the name and bounds[1] the upper
                                                    // bound; bounds[0] is not used.
                                                    returnFileLexems.Add(new Lexem(bounds[2], LexemType.Variable, LexemSubType.variable));
                                                    Lexem arraySize = new Lexem()
                                                    {
                                                        Content = (Convert.ToInt32(bounds[1]) + 1).ToString(),
                                                        Type = LexemType.Variable,
                                                        SubType = LexemSubType.constant,
                                                        Ambiguousity = "single"
                                                    };
                                                    returnFileLexems.Add(FindLexemWithSubType(LexemSubType.squareStampleOpen, requiredLangLexems));
                                                    returnFileLexems.Add(arraySize);
                                                    returnFileLexems.Add(FindLexemWithSubType(LexemSubType.squareStampleClose, requiredLangLexems));
                                                    returnFileLexems.Add(FindLexemWithSubType(LexemSubType.endOfLine, requiredLangLexems));
                                                    returnFileLexems.Add(FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                    returnFileLexems.Insert(variablesOutputLocation, new Lexem("\n", LexemType.Divider, LexemSubType.carriageReturn));
                                                }
                                                else
                                                {
                                                    returnFileLexems.Add(FindLexemWithSubType(lexemTemp.SubType, requiredLangLexems));
                                                    returnFileLexems.Add(FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                    returnFileLexems.Add(new Lexem(lexemTemp.Content, LexemType.Variable, LexemSubType.variable));
                                                    returnFileLexems.Add(FindLexemWithSubType(LexemSubType.endOfLine, requiredLangLexems));
                                                    returnFileLexems.Add(FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                    returnFileLexems.Insert(variablesOutputLocation, new Lexem("\n", LexemType.Divider, LexemSubType.carriageReturn));
                                                }
                                            }
                                            variables.Clear();
                                        }
                                        languageLexemIndex = returnFileLexems.Count + 1;
                                        continue;
                                    }
                                    // A subprogram's begin: '{' goes to variablesOutputLocation,
                                    // ahead of the local declarations inserted at that same index.
                                    returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(lexemsToConvert.SubType, requiredLangLexems));
                                    returnFileLexems.Insert(variablesOutputLocation, new Lexem("\n", LexemType.Divider, LexemSubType.carriageReturn));
                                    continue;
                                }
                            }
                        }
                        else if (lexemsToConvert.SubType == LexemSubType.blockEnd) // если конец блока 
                        {
                            // если это конец функции/процедуры
                            if (!(currentFunctionType == LexemSubType.any) && blockDepth == 0)
                            {
                                if (requiredLang.Name == "Basic")
                                {
                                    // Basic ends a subprogram with its end keyword and procedure
                                    // or function, chosen by whether the return type is void.
                                    returnFileLexems.Add(FindLexemWithSubType(LexemSubType.algEnd, requiredLangLexems));
                                    returnFileLexems.Add(FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                    if (currentFunctionType == LexemSubType.typeVoid)
                                        returnFileLexems.Add(FindLexemWithSubType(LexemSubType.procedure, requiredLangLexems));
                                    else
                                        returnFileLexems.Add(FindLexemWithSubType(LexemSubType.function, requiredLangLexems));
                                    returnFileLexems.Add(new Lexem("\n", LexemType.Divider, LexemSubType.carriageReturn));
                                    languageLexemIndex = returnFileLexems.Count + 1;
                                }
                                else if (requiredLang.Name == "Pascal")
                                {
                                    // For a Pascal target later declarations go to the start of
                                    // the output.
                                    languageLexemIndex = 0;
                                }

                                functionName = new Lexem();
                                currentFunctionType = LexemSubType.any;
                            }

                            // For a Basic target the block end is replaced by the closer of the
                            // construct opened last.
                            if (extraNotes.Length > 0)
                            {
                                switch (extraNotes[extraNotes.Length - 1])
                                {         
                                    case 'i':
                                        // -1 means an else was inserted, so this block end closes
                                        // the else body and the end-if lexems go in now.
                                        if (f_indexPlaceForElse == -1)
                                        {
                                            returnFileLexems.Add(FindLexemWithSubType(LexemSubType.algEnd, requiredLangLexems));
                                            returnFileLexems.Add(FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                            returnFileLexems.Add(FindLexemWithSubType(LexemSubType.algIf, requiredLangLexems));
                                            f_indexPlaceForElse = 0;
                                        }
                                        else
                                        {
                                            // No else yet: the closer is deferred to this index
                                            // and settled by the next non-space lexem at the top
                                            // of the loop.
                                            f_indexPlaceForElse = returnFileLexems.Count;
                                        }
                                        extraNotes = extraNotes.Substring(0, extraNotes.Length - 1);
                                        continue;
                                    case 'f':
                                        returnFileLexems.Add(FindLexemWithSubType(LexemSubType.algNext, requiredLangLexems));
                                        returnFileLexems.Add(FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                        // Pop returns the innermost loop's variable, since each
                                        // Basic-bound for pushes one variable and one 'f'.
                                        returnFileLexems.Add(forVariables.Pop());
                                        extraNotes = extraNotes.Substring(0, extraNotes.Length - 1);
                                        continue;
                                    case 'w':
                                        returnFileLexems.Add(FindLexemWithSubType(LexemSubType.algWend, requiredLangLexems));
                                        returnFileLexems.Add(new Lexem("\n", LexemType.Divider, LexemSubType.carriageReturn));
                                        extraNotes = extraNotes.Substring(0, extraNotes.Length - 1);
                                        continue;
                                }
                            }
                        }
                        else if (lexemsToConvert.SubType == LexemSubType.mathEqual)
                        {
                            // For a Basic target, '==' is written with the single '=' lexem,
                            // unless a loop-end condition is being inverted below.
                            if (requiredLang.Name == "Basic" && !(f_isRepeatEndStarted && sourceLang.BInversedRepeat != requiredLang.BInversedRepeat))
                            {
                                returnFileLexems.Add(FindLexemWithSubType(LexemSubType.logicAssign, requiredLangLexems));
                                continue;
                            }
                        }
                        else if (lexemsToConvert.SubType == LexemSubType.algNext)
                        {
                            // A next keyword becomes a block end; for non-Basic targets the
                            // variable after it is then dropped.
                            if (f_forState == -1)
                                f_forState = -2;
                            returnFileLexems.Add(new Lexem("\n", LexemType.Divider, LexemSubType.carriageReturn));
                            returnFileLexems.Add(FindLexemWithSubType(LexemSubType.blockEnd, requiredLangLexems));
                            returnFileLexems.Add(new Lexem("\n", LexemType.Divider, LexemSubType.carriageReturn));
                            continue;
                        }
                        else if (lexemsToConvert.SubType == LexemSubType.algLoop)
                        {
                            // Loop after a plain Do: the body is done and a While or Until may
                            // follow as its condition; the lexem still reaches the default emit.
                            if (f_isBasicDo == true)
                            {
                                f_isBasicDo = false;
                                f_isRepeatFirstWord = true;
                            }
                            else
                            {
                                // Loop after Do While just closes the block.
                                returnFileLexems.Add(new Lexem("\n", LexemType.Divider, LexemSubType.carriageReturn));
                                returnFileLexems.Add(FindLexemWithSubType(LexemSubType.blockEnd, requiredLangLexems));
                                returnFileLexems.Add(new Lexem("\n", LexemType.Divider, LexemSubType.carriageReturn));
                                continue;
                            }
                        }
                        else if (lexemsToConvert.SubType == LexemSubType.procedure || lexemsToConvert.SubType == LexemSubType.function)
                        {
                            // In Basic, "end" sets f_isDim, so "end sub" or "end function" lands
                            // here. It resets the insertion point, the block depth, the flag and
                            // the current subprogram.
                            if (f_isDim)
                            {
                                // For C the next insertion point is the current end; otherwise it
                                // returns to 0.
                                if (requiredLang.Name == "C")
                                    languageLexemIndex = returnFileLexems.Count;
                                else
                                    languageLexemIndex = 0;
                                blockDepth = 0;
                                f_isDim = false;
                                currentFunctionType = LexemSubType.any;
                                continue;
                            }
                            if (requiredLang.Name == "Pascal")
                            {
                                // The header goes at the end, after the previous subprogram's body.
                                variablesOutputLocation = returnFileLexems.Count;
                                languageLexemIndex = 0;
                                // A newline and the keyword open the header; the name and
                                // parameters follow at variablesOutputLocation.
                                returnFileLexems.Insert(variablesOutputLocation++, new Lexem("\n", LexemType.Divider, LexemSubType.carriageReturn));
                                returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(lexemsToConvert.SubType, requiredLangLexems));
                            }
                            isVariableDef = false;
                            // f_isSubprogramHeader makes the following lexems be read as a
                            // subprogram header, with name, parameters and return type, until the
                            // header ends.
                            f_isSubprogramHeader = true;
                            // The header's own types are read fresh.
                            currentTypeOfVariable = LexemSubType.any;
                            f_stampleOpen = 0;
                            continue;
                        }
                        else if (lexemsToConvert.SubType == LexemSubType.programStart)
                        {
                            f_isProgramHeader = true;
                            continue;
                        }
                        else if (lexemsToConvert.SubType == LexemSubType.returnWord)
                        {
                            // C's return becomes "name := " for Pascal, assigning the function's
                            // own name.
                            if (requiredLang.Name == "Pascal")
                            {
                                returnFileLexems.Add(functionName);
                                returnFileLexems.Add(FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                returnFileLexems.Add(
                                    FindLexemWithSubType(LexemSubType.logicAssign, requiredLangLexems));
                                continue;
                            }
                        }
                        else if (lexemsToConvert.SubType == LexemSubType.logicAssign)
                        {
                            // присвоение имени функции превращается в return
                            if (requiredLang.Name == "C")
                            {
                                // Example: Pascal "f := x + 1" in function f: at ':=' the output
                                // ends with "f", so f is replaced by return, giving "return x +
                                // 1". Only the first such assignment converts, since functionName
                                // is cleared.
                                if (returnFileLexems[returnFileLexems.Count - 1].Content == functionName.Content)
                                {
                                    returnFileLexems.RemoveAt(returnFileLexems.Count - 1);
                                    returnFileLexems.Add(FindLexemWithSubType(LexemSubType.returnWord, requiredLangLexems));
                                    functionName = new Lexem();
                                    continue;
                                }
                                // A space between the name and ':=': the name is removed, the
                                // space stays, and return follows it.
                                if (returnFileLexems[returnFileLexems.Count - 2].Content == functionName.Content)
                                {
                                    returnFileLexems.RemoveAt(returnFileLexems.Count - 2);
                                    returnFileLexems.Add(FindLexemWithSubType(LexemSubType.returnWord, requiredLangLexems));
                                    functionName = new Lexem();
                                    continue;
                                }
                            }
                        }
                        else if (lexemsToConvert.SubType == LexemSubType.algElse)
                        {
                            // Basic's Else has no braces: the if body is closed and a block is
                            // opened after else.
                            if (sourceLang.Name == "Basic")
                            {
                                returnFileLexems.Add(new Lexem("\n", LexemType.Divider, LexemSubType.carriageReturn));
                                returnFileLexems.Add(FindLexemWithSubType(LexemSubType.blockEnd, requiredLangLexems));
                                returnFileLexems.Add(new Lexem("\n", LexemType.Divider, LexemSubType.carriageReturn));
                                returnFileLexems.Add(FindLexemWithSubType(lexemsToConvert.SubType, requiredLangLexems));
                                returnFileLexems.Add(new Lexem("\n", LexemType.Divider, LexemSubType.carriageReturn));
                                returnFileLexems.Add(FindLexemWithSubType(LexemSubType.blockStart, requiredLangLexems));
                                returnFileLexems.Add(new Lexem("\n", LexemType.Divider, LexemSubType.carriageReturn));
                                continue;
                            }
                        }
                        else if (lexemsToConvert.SubType == LexemSubType.write || lexemsToConvert.SubType == LexemSubType.writeln)
                        {
                            // A variable of an if or while header before it opened no index.
                            f_squareStampleOpen = 0;
                            f_isArrayIndex = false;
                            // write and writeln both map to the target's write lexem; for C the
                            // line break is carried in the format text.
                            returnFileLexems.Add(FindLexemWithSubType(LexemSubType.write, requiredLangLexems));
                            f_isWriteVariable = true;
                            f_isWriteLn = false;
                            if (lexemsToConvert.SubType == LexemSubType.writeln)
                            {
                                f_isWriteLn = true;
                            }
                            f_stampleOpen = 0;
                            f_stampleClose = 0;
                            // A Basic write has no parentheses, so '(' is written here and ')' at
                            // the newline.
                            if (sourceLang.Name == "Basic")
                            {
                                returnFileLexems.Add(FindLexemWithSubType(LexemSubType.stampleOpenSymbol, requiredLangLexems));
                            }
                            continue;
                        }
                        else if (lexemsToConvert.SubType == LexemSubType.read || lexemsToConvert.SubType == LexemSubType.readln)
                        {
                            f_squareStampleOpen = 0;
                            f_isArrayIndex = false;
                            // A Basic read likewise gets its '(' here and its ')' at the newline.
                            returnFileLexems.Add(FindLexemWithSubType(LexemSubType.read, requiredLangLexems));
                            f_isReadVariable = true;
                            f_stampleOpen = 0;
                            f_stampleClose = 0;
                            if (sourceLang.Name == "Basic")
                            {
                                returnFileLexems.Add(FindLexemWithSubType(LexemSubType.stampleOpenSymbol, requiredLangLexems));
                            }
                            continue;
                        }
                        else if (lexemsToConvert.SubType == LexemSubType.preProc)
                        {
                            f_isPreProc = true;
                            continue;
                        }
                        else if (lexemsToConvert.SubType == LexemSubType.programEnd)
                        {
                            // The source's program end is dropped; the Pascal final pass writes
                            // its own.
                            continue;
                        }

                        if (f_isForLoop) // for (i = 0; i < 5; i++)
                        {
                            // The for header ends at the source template's last lexem, or at the
                            // newline for a Basic source.
                            if (lexemsToConvert.SubType == sourceLang.ForLoopLexems[sourceLang.ForLoopLexems.Count - 1].SubType
                                || (lexemsToConvert.Content == "\n" && sourceLang.Name == "Basic"))
                            {
                                // The target template is walked in order: variable slots take the
                                // loop variable, constant slots the next constant, other slots the
                                // target lexem of that subtype. With [i, 1, 10] the first constant
                                // slot takes 1 and removes it, the second takes 10.
                                foreach (Lexem templateLexem in requiredLang.ForLoopLexems)
                                {
                                    if (templateLexem.SubType == LexemSubType.variable)
                                    {
                                        // If the first operand is not a variable, the variable
                                        // slots stay empty.
                                        if (forInitializingLexems.Count > 0 && forInitializingLexems[0].SubType == LexemSubType.variable)
                                        {
                                            if (requiredLang.Name == "Basic")
                                            {
                                                // Only a Basic target needs the variable again, for
                                                // its next.
                                                forVariables.Push(forInitializingLexems[0]);
                                            }
                                            returnFileLexems.Add(forInitializingLexems[0]);
                                        }
                                    }
                                    else if (templateLexem.SubType == LexemSubType.constant)
                                    {
                                        for (int j = 0; j < forInitializingLexems.Count; j++)
                                        {
                                            if (forInitializingLexems[j].SubType == LexemSubType.constant)
                                            {
                                                returnFileLexems.Add(forInitializingLexems[j]);
                                                forInitializingLexems.RemoveAt(j);
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        foreach (Lexem targetLexem in requiredLangLexems)
                                        {
                                            if (templateLexem.SubType == targetLexem.SubType)
                                            {
                                                returnFileLexems.Add(targetLexem);
                                                break;
                                            }
                                        }
                                    }
                                }
                                if (requiredLang.Name == "Basic")
                                {
                                    // This loop's block end will write next and the variable.
                                    extraNotes = extraNotes + 'f';
                                }
                                else
                                {
                                    // Arms the dropping of the variable after a source next
                                    // keyword.
                                    f_forState = -1;
                                }
                                
                                // A Basic for line has no block markers, so one is opened.
                                if (sourceLang.Name == "Basic")
                                {
                                    returnFileLexems.Add(new Lexem("\n", LexemType.Divider, LexemSubType.carriageReturn));
                                    returnFileLexems.Add(FindLexemWithSubType(LexemSubType.blockStart, requiredLangLexems));
                                    returnFileLexems.Add(new Lexem("\n", LexemType.Divider, LexemSubType.carriageReturn));
                                }
                                // A new list, so the next header starts empty.
                                forInitializingLexems = new List<Lexem>();
                                f_isForLoop = false;
                            }
                        }
                        else
                        {
                            if (f_isIfStarted) // если начался if: расставляем скобки, then, до тех пор пока не встречается blockStart
                            {
                                // For a C or Pascal source the header ends at the block start.
                                if (lexemsToConvert.SubType == LexemSubType.blockStart)
                                {
                                    if (requiredLang.BStrictlyStamples != false)
                                    {
                                        // Example: Pascal "if a > b then begin" leaves "b", " ",
                                        // the then lexem and " " at the end when begin arrives;
                                        // Count − 2 is the then lexem's index, so ')' lands before
                                        // it.
                                        returnFileLexems.Insert(returnFileLexems.Count - 2,
                                            FindLexemWithSubType(LexemSubType.stampleCloseSymbol, requiredLangLexems));
                                    }
                                    // A source without then, such as C, bound for a target that
                                    // needs it: " then" goes before the last lexem.
                                    if (requiredLang.BNeedCloser && !sourceLang.BNeedCloser)
                                    {
                                        returnFileLexems.Insert(returnFileLexems.Count - 1,
                                            FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                        returnFileLexems.Insert(returnFileLexems.Count - 1,
                                            FindLexemWithSubType(LexemSubType.algThen, requiredLangLexems));
                                    }
                                    // For a Basic target this if's block end must become the
                                    // end-if lexems.
                                    if (requiredLang.Name == "Basic")
                                    {
                                        extraNotes = extraNotes + 'i';
                                    }
                                    f_isIfStarted = false;
                                }
                                else if (sourceLang.Name == "Basic")
                                {
                                    // Basic's Then closes the header and opens a block.
                                    if (lexemsToConvert.SubType == LexemSubType.algThen)
                                    {
                                        if (requiredLang.BStrictlyStamples != false)
                                        {
                                            returnFileLexems.Add(
                                                FindLexemWithSubType(LexemSubType.stampleCloseSymbol, requiredLangLexems));
                                        }
                                        if (requiredLang.BNeedCloser != false)
                                        {
                                            returnFileLexems.Add(
                                                FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                            returnFileLexems.Add(
                                                FindLexemWithSubType(LexemSubType.algThen, requiredLangLexems));
                                        }
                                        returnFileLexems.Add(new Lexem("\n", LexemType.Divider, LexemSubType.carriageReturn));
                                        returnFileLexems.Add(FindLexemWithSubType(LexemSubType.blockStart, requiredLangLexems));
                                        returnFileLexems.Add(new Lexem("\n", LexemType.Divider, LexemSubType.carriageReturn));
                                        f_isIfStarted = false;
                                        continue;
                                    }
                                    else if (lexemsToConvert.SubType == LexemSubType.logicAssign)
                                    {
                                        // In a Basic condition '=' compares, so it becomes the
                                        // target's equality lexem.
                                        returnFileLexems.Add(FindLexemWithSubType(LexemSubType.mathEqual, requiredLangLexems));
                                        continue;
                                    }
                                }
                                else if (requiredLang.Name == "Basic")
                                {
                                    // Basic indexes with parentheses, so brackets in the condition
                                    // are swapped.
                                    if (lexemsToConvert.SubType == LexemSubType.squareStampleOpen)
                                    {
                                        returnFileLexems.Add(
                                            FindLexemWithSubType(LexemSubType.stampleOpenSymbol, requiredLangLexems));
                                        continue;
                                    }
                                    else if (lexemsToConvert.SubType == LexemSubType.squareStampleClose)
                                    {
                                        returnFileLexems.Add(
                                            FindLexemWithSubType(LexemSubType.stampleCloseSymbol, requiredLangLexems));
                                        continue;
                                    }
                                }
                            }
                            else if (f_isRepeatStarted) // если начался while: расставляем скобки до тех пор пока не встречается blockStart
                            {
                                if (lexemsToConvert.SubType == LexemSubType.blockStart)
                                {
                                    if (requiredLang.BStrictlyStamples != false)
                                    {
                                        returnFileLexems.Insert(returnFileLexems.Count - 2,
                                            FindLexemWithSubType(LexemSubType.stampleCloseSymbol, requiredLangLexems));
                                    }
                                    // Basic's While takes no Do.
                                    if (requiredLang.BNeedCloser && !sourceLang.BNeedCloser && requiredLang.Name != "Basic")
                                    {
                                        returnFileLexems.Insert(returnFileLexems.Count - 1,
                                            FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                        returnFileLexems.Insert(returnFileLexems.Count - 1,
                                            FindLexemWithSubType(LexemSubType.algDo, requiredLangLexems));
                                    }
                                    // 'w' makes this loop's block end write Wend.
                                    if (requiredLang.Name == "Basic")
                                    {
                                        extraNotes = extraNotes + "w";
                                    }
                                    f_isRepeatStarted = false;
                                }
                                else
                                {
                                    if (lexemsToConvert.SubType == LexemSubType.logicAssign && sourceLang.Name == "Basic")
                                    {
                                        returnFileLexems.Add(FindLexemWithSubType(LexemSubType.mathEqual, requiredLangLexems));
                                        continue;
                                    }
                                    else if (lexemsToConvert.SubType == LexemSubType.algDo && requiredLang.Name == "Basic")
                                    {
                                        // Basic's While takes no do; the source's do is dropped.
                                        continue;
                                    }
                                }
                                // Index rewriting inside a while condition follows the same rules
                                // as in statements.
                                if (f_squareStampleOpen > 0)
                                {
                                    if(lexemsToConvert.SubType == LexemSubType.stampleOpenSymbol)
                                    {
                                        if (sourceLang.Name == "Pascal" || sourceLang.Name == "C")
                                        {
                                            f_isArrayIndex = false;
                                            continue;
                                        }
                                    }
                                    else if (lexemsToConvert.SubType == LexemSubType.squareStampleOpen)
                                    {
                                        // f_squareStampleOpen counts the '[' seen, so 1 is the
                                        // opening of the first index and 2 or more is a further
                                        // dimension.
                                        if(f_squareStampleOpen <2)
                                        {
                                            if (requiredLang.Name == "Basic")
                                            {
                                                returnFileLexems.Add(FindLexemWithSubType(LexemSubType.stampleOpenSymbol, requiredLangLexems));
                                                continue;
                                            }
                                        }
                                        else
                                        {
                                            if (requiredLang.Name == "Basic" || requiredLang.Name == "Pascal")
                                            {
                                                returnFileLexems.Add(FindLexemWithSubType(LexemSubType.commaSymbol, requiredLangLexems));
                                                returnFileLexems.Add(FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                continue;
                                            }
                                        }
                                    }
                                    else if (lexemsToConvert.SubType == LexemSubType.squareStampleClose)
                                    {
                                        if(sourceLang.Name != "C")
                                        {
                                            f_isArrayIndex = false;
                                            f_squareStampleOpen = 0;
                                            if (requiredLang.Name == "Basic")
                                            {
                                                returnFileLexems.Add(FindLexemWithSubType(LexemSubType.stampleCloseSymbol, requiredLangLexems));
                                                continue;
                                            }
                                        }
                                        else
                                        {
                                            // A C source's ']' is dropped; the closing bracket is
                                            // inserted when '=' follows.
                                            continue;
                                        }
                                    }
                                    else if(lexemsToConvert.SubType == LexemSubType.commaSymbol)
                                    {
                                        if(requiredLang.Name == "C")
                                        {
                                            // Pascal "a[i, j]" to C: the comma closes one index
                                            // and opens the next.
                                            returnFileLexems.Add(FindLexemWithSubType(LexemSubType.squareStampleClose, requiredLangLexems));
                                            returnFileLexems.Add(FindLexemWithSubType(LexemSubType.squareStampleOpen, requiredLangLexems));
                                            continue;
                                        }
                                    }
                                    else if (lexemsToConvert.SubType == LexemSubType.logicAssign)
                                    {
                                        f_isArrayIndex = false;
                                        if(requiredLang.Name == "Pascal")
                                        {
                                            // The closing bracket goes before the last lexem,
                                            // normally the space before '='.
                                            returnFileLexems.Insert(returnFileLexems.Count-1,FindLexemWithSubType(LexemSubType.squareStampleClose, requiredLangLexems));
                                        }
                                        else
                                        {
                                            returnFileLexems.Insert(returnFileLexems.Count - 1, FindLexemWithSubType(LexemSubType.stampleCloseSymbol, requiredLangLexems));
                                        }
                                    }
                                }
                            }
                            else if (f_isRepeatFirstWord) // внутри repeat: условие until при необходимости инвертируется
                            {
                                if (f_isRepeatEndStarted && sourceLang.BInversedRepeat != requiredLang.BInversedRepeat)
                                {
                                    // Until and while conditions have opposite meaning when the
                                    // two languages disagree on BInversedRepeat, so each
                                    // comparison is inverted. '=' and '<>' swap, '>' becomes '<'
                                    // followed by the target's single '=' sign ('<='), '<'
                                    // becomes '>=' the same way, and/or swap, and 'not' is dropped.
                                    switch (lexemsToConvert.SubType)
                                    {
                                        case LexemSubType.mathEqual:
                                        case LexemSubType.logicAssign: // Basic's '=' in a condition
                                            returnFileLexems.Add(FindLexemWithSubType(LexemSubType.mathUnequal, requiredLangLexems));
                                            break;
                                        case LexemSubType.mathUnequal:
                                            if (requiredLang.Name == "Basic")
                                                returnFileLexems.Add(FindLexemWithSubType(LexemSubType.logicAssign, requiredLangLexems));
                                            else
                                                returnFileLexems.Add(FindLexemWithSubType(LexemSubType.mathEqual, requiredLangLexems));
                                            break;
                                        // Example: with differing flags, "x > 0" becomes "x <= 0"
                                        // and "x <> y" becomes "x = y".
                                        case LexemSubType.mathMore:
                                            returnFileLexems.Add(FindLexemWithSubType(LexemSubType.mathLess, requiredLangLexems));
                                            if (requiredLang.Name == "Pascal")
                                                returnFileLexems.Add(FindLexemWithSubType(LexemSubType.mathEqual, requiredLangLexems));
                                            else
                                                returnFileLexems.Add(FindLexemWithSubType(LexemSubType.logicAssign, requiredLangLexems));
                                            break;
                                        case LexemSubType.mathLess:
                                            returnFileLexems.Add(FindLexemWithSubType(LexemSubType.mathMore, requiredLangLexems));
                                            if (requiredLang.Name == "Pascal")
                                                returnFileLexems.Add(FindLexemWithSubType(LexemSubType.mathEqual, requiredLangLexems));
                                            else
                                                returnFileLexems.Add(FindLexemWithSubType(LexemSubType.logicAssign, requiredLangLexems));
                                            break;
                                        case LexemSubType.logicAnd:
                                            returnFileLexems.Add(FindLexemWithSubType(LexemSubType.logicOr, requiredLangLexems));
                                            break;
                                        case LexemSubType.logicOr:
                                            returnFileLexems.Add(FindLexemWithSubType(LexemSubType.logicAnd, requiredLangLexems));
                                            break;
                                        case LexemSubType.logicNot:
                                            break;
                                        default:
                                            returnFileLexems.Add(FindLexemWithSubType(lexemsToConvert.SubType, requiredLangLexems));
                                            break;
                                    }
                                    continue;
                                }
                                // Inside a Basic condition '=' is comparison.
                                if (f_isRepeatEndStarted && lexemsToConvert.SubType == LexemSubType.logicAssign && sourceLang.Name == "Basic")
                                {
                                    returnFileLexems.Add(FindLexemWithSubType(LexemSubType.mathEqual, requiredLangLexems));
                                    continue;
                                }
                                // Targets without a block in repeat drop the source's block
                                // markers inside the body.
                                if (!requiredLang.BStrictlyBlockInRepeat
                                    && (lexemsToConvert.SubType == LexemSubType.blockEnd || lexemsToConvert.SubType == LexemSubType.blockStart))
                                    continue;
                            }
                            else
                            {
                                if (f_isSubprogramHeader) // заголовок подпрограммы: параметры и тип
                                {
                                    // Each source-target pair has its own header rules; every
                                    // header lexem is consumed by the continue after them.
                                    if (sourceLang.Name == "C")
                                    {
                                        if (requiredLang.Name == "Pascal")
                                        {
                                            // C "int f(int a, int b)" to Pascal: at each comma the
                                            // finished parameter goes in as "a : type ; " after
                                            // the '(' placed earlier.
                                            if (lexemsToConvert.SubType == LexemSubType.commaSymbol)
                                            {
                                                returnFileLexems.Insert(variablesOutputLocation++, variablesOutput[0]);
                                                returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.colonSymbol, requiredLangLexems));
                                                returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(currentTypeOfVariable, requiredLangLexems));
                                                returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.endOfLine, requiredLangLexems));
                                                returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                languageLexemIndex = variablesOutputLocation;
                                                isVariableDef = false;
                                                variablesOutput.Clear();
                                            }
                                            else if (lexemsToConvert.SubType == LexemSubType.stampleCloseSymbol)
                                            {
                                                // The last parameter has no comma, so it goes in
                                                // without ';' before ')'. Two int parameters give
                                                // "function f(a: T; b: T): T;".
                                                if (isVariableDef)
                                                {
                                                    returnFileLexems.Insert(variablesOutputLocation++, variablesOutput[0]);
                                                    returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.colonSymbol, requiredLangLexems));
                                                    returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(currentTypeOfVariable, requiredLangLexems));
                                                    isVariableDef = false;
                                                    variablesOutput.Clear();
                                                }
                                                returnFileLexems.Insert(variablesOutputLocation, lexemsToConvert);
                                                f_isSubprogramHeader = false;
                                                languageLexemIndex = returnFileLexems.Count + 1;
                                            }
                                        }
                                        else if (requiredLang.Name == "Basic")
                                        {
                                            // To Basic a parameter becomes "a As type, ".
                                            if (lexemsToConvert.SubType == LexemSubType.commaSymbol)
                                            {
                                                returnFileLexems.Insert(variablesOutputLocation++, variablesOutput[0]);
                                                returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.logicAs, requiredLangLexems));
                                                returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(currentTypeOfVariable, requiredLangLexems));
                                                returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.commaSymbol, requiredLangLexems));
                                                returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                isVariableDef = false;
                                                languageLexemIndex = variablesOutputLocation;
                                                variablesOutput.Clear();
                                            }
                                            else if (lexemsToConvert.SubType == LexemSubType.stampleCloseSymbol)
                                            {
                                                if (isVariableDef)
                                                {
                                                    returnFileLexems.Insert(variablesOutputLocation++, variablesOutput[0]);
                                                    returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                    returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.logicAs, requiredLangLexems));
                                                    returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                    returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(currentTypeOfVariable, requiredLangLexems));
                                                    isVariableDef = false;
                                                    variablesOutput.Clear();
                                                }
                                                returnFileLexems.Insert(variablesOutputLocation, lexemsToConvert);
                                                f_isSubprogramHeader = false;
                                                languageLexemIndex = returnFileLexems.Count + 1;
                                            }
                                        }
                                    }
                                    else if (sourceLang.Name == "Pascal")
                                    {
                                        if (requiredLang.Name == "C")
                                        {
                                            // Pascal to C: at '(' the name and '(' are appended;
                                            // the return type is added before the name at the
                                            // header's terminator.
                                            if (lexemsToConvert.SubType == LexemSubType.stampleOpenSymbol)
                                            {
                                                variablesOutputLocation = returnFileLexems.Count;
                                                returnFileLexems.Insert(variablesOutputLocation++, variablesOutput[0]);
                                                returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.stampleOpenSymbol, requiredLangLexems));
                                                functionName = variablesOutput[0]; // на случай, если присвоение в функции
                                                // The name was recorded as a variable when read;
                                                // that entry leaves the type table.
                                                for (int i = 0; i < forFromTo.Count; i++)
                                                {
                                                    if (forFromTo[i].Content == functionName.Content)
                                                    {
                                                        forFromTo.RemoveAt(i);
                                                        break;
                                                    }
                                                }
                                                variablesOutput.Clear();
                                                currentTypeOfVariable = LexemSubType.any;
                                            }
                                            else if (lexemsToConvert.SubType == LexemSubType.stampleCloseSymbol)
                                            {
                                                // Pascal "a: integer)" gives "integer a)": C puts
                                                // the type first.
                                                if (variablesOutput.Count > 0)
                                                {
                                                    returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(currentTypeOfVariable, requiredLangLexems));
                                                    returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                    returnFileLexems.Insert(variablesOutputLocation++, variablesOutput[0]);
                                                    variablesOutput.Clear();
                                                }
                                                returnFileLexems.Insert(variablesOutputLocation++, lexemsToConvert);
                                                f_stampleOpen = 0;
                                                currentTypeOfVariable = LexemSubType.any;
                                            }
                                            else if (lexemsToConvert.SubType == LexemSubType.endOfLine)
                                            {
                                                // The terminator outside the parentheses ends the
                                                // header. The return type, or void when none was
                                                // read, goes before the name, and it becomes
                                                // currentFunctionType for later return handling. A
                                                // terminator inside the parentheses separates
                                                // parameter groups. After a parameter list the name
                                                // and parentheses are written already, so the type
                                                // goes before the name and the header is complete.
                                                if (f_stampleOpen == 0)
                                                {
                                                    bool f_hasParameters = variablesOutput.Count == 0;
                                                    // Example: after "f(a: integer)" the output holds
                                                    // "f", " ", "(", type, " ", "a", ")"; LastIndexOf(f)
                                                    // points at the name, so the return type and a space
                                                    // go before it. For "function g: real;" g is still
                                                    // in variablesOutput, so type, space, g, "(", ")"
                                                    // are appended.
                                                    variablesOutputLocation = f_hasParameters ? returnFileLexems.LastIndexOf(functionName) : returnFileLexems.Count;
                                                    if (!(currentTypeOfVariable == LexemSubType.any))
                                                    {
                                                        returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(currentTypeOfVariable, requiredLangLexems));
                                                        returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                        currentFunctionType = currentTypeOfVariable;
                                                    }
                                                    else
                                                    {
                                                        returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.typeVoid, requiredLangLexems));
                                                        returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                        currentFunctionType = LexemSubType.typeVoid;
                                                    }
                                                    if (f_hasParameters)
                                                        variablesOutputLocation = returnFileLexems.Count;
                                                    else
                                                    {
                                                        returnFileLexems.Insert(variablesOutputLocation++, variablesOutput[0]);
                                                        returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.stampleOpenSymbol, requiredLangLexems));
                                                        returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.stampleCloseSymbol, requiredLangLexems));
                                                        functionName = variablesOutput[0]; // на случай, если присвоение в функции
                                                        variablesOutput.Clear(); // the name is no local variable
                                                    }
                                                    f_isSubprogramHeader = false;
                                                    languageLexemIndex = returnFileLexems.Count + 1;
                                                }
                                                else
                                                {
                                                    // Inside the parentheses ';' separates parameter
                                                    // groups: "a: integer; b: real" gives "integer a, "
                                                    // before b is read.
                                                    if (variablesOutput.Count > 0)
                                                    {
                                                        returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(currentTypeOfVariable, requiredLangLexems));
                                                        returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                        returnFileLexems.Insert(variablesOutputLocation++, variablesOutput[0]);
                                                        returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.commaSymbol, requiredLangLexems));
                                                        returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                        variablesOutput.Clear();
                                                    }
                                                    currentTypeOfVariable = LexemSubType.any;
                                                }
                                            }
                                        }
                                        else if (requiredLang.Name == "Basic")
                                        {
                                            // Pascal to Basic: the same steps, appended at the
                                            // end.
                                            if (lexemsToConvert.SubType == LexemSubType.stampleOpenSymbol)
                                            {
                                                variablesOutputLocation = returnFileLexems.Count;
                                                returnFileLexems.Add(variablesOutput[0]);
                                                returnFileLexems.Add(FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                returnFileLexems.Add(FindLexemWithSubType(LexemSubType.stampleOpenSymbol, requiredLangLexems));
                                                functionName = variablesOutput[0]; // на случай, если присвоение в функции
                                                for (int i = 0; i < forFromTo.Count; i++)
                                                {
                                                    if (forFromTo[i].Content == functionName.Content)
                                                    {
                                                        forFromTo.RemoveAt(i);
                                                        break;
                                                    }
                                                }
                                                variablesOutput.Clear();
                                                currentTypeOfVariable = LexemSubType.any;
                                            }
                                            else if (lexemsToConvert.SubType == LexemSubType.stampleCloseSymbol)
                                            {
                                                if (variablesOutput.Count > 0)
                                                {
                                                    returnFileLexems.Add(variablesOutput[0]);
                                                    returnFileLexems.Add(FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                    returnFileLexems.Add(FindLexemWithSubType(LexemSubType.logicAs, requiredLangLexems));
                                                    returnFileLexems.Add(FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                    returnFileLexems.Add(FindLexemWithSubType(currentTypeOfVariable, requiredLangLexems));
                                                    variablesOutput.Clear();
                                                }
                                                returnFileLexems.Add(lexemsToConvert);
                                                f_stampleOpen = 0;
                                                currentTypeOfVariable = LexemSubType.any;
                                            }
                                            else if (lexemsToConvert.SubType == LexemSubType.endOfLine)
                                            {
                                                if (f_stampleOpen == 0)
                                                {
                                                    // A return type makes a function with "As type"
                                                    // after the parameters; otherwise the procedure
                                                    // keyword is used.
                                                    if (!(currentTypeOfVariable == LexemSubType.any))
                                                    {
                                                        returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.function, requiredLangLexems));
                                                        returnFileLexems.Insert(variablesOutputLocation, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                        returnFileLexems.Add(FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                        returnFileLexems.Add(FindLexemWithSubType(LexemSubType.logicAs, requiredLangLexems));
                                                        returnFileLexems.Add(FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                        returnFileLexems.Add(FindLexemWithSubType(currentTypeOfVariable, requiredLangLexems));
                                                        currentFunctionType = currentTypeOfVariable;
                                                    }
                                                    else
                                                    {
                                                        returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.procedure, requiredLangLexems));
                                                        returnFileLexems.Insert(variablesOutputLocation, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                        currentFunctionType = LexemSubType.typeVoid;
                                                    }
                                                    f_isSubprogramHeader = false;
                                                    languageLexemIndex = returnFileLexems.Count + 1;
                                                }
                                                else
                                                {
                                                    if (variablesOutput.Count > 0)
                                                    {
                                                        returnFileLexems.Add(variablesOutput[0]);
                                                        returnFileLexems.Add(FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                        returnFileLexems.Add(FindLexemWithSubType(LexemSubType.logicAs, requiredLangLexems));
                                                        returnFileLexems.Add(FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                        returnFileLexems.Add(FindLexemWithSubType(currentTypeOfVariable, requiredLangLexems));
                                                        returnFileLexems.Add(FindLexemWithSubType(LexemSubType.commaSymbol, requiredLangLexems));
                                                        returnFileLexems.Add(FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                        variablesOutput.Clear();
                                                    }
                                                    currentTypeOfVariable = LexemSubType.any;
                                                }
                                            }
                                        }
                                    }
                                    else if (sourceLang.Name == "Basic")
                                    {
                                        // Basic to Pascal: the keyword was inserted when the
                                        // procedure or function keyword was read.
                                        if (requiredLang.Name == "Pascal")
                                        {
                                            if (lexemsToConvert.SubType == LexemSubType.commaSymbol)
                                            {
                                                returnFileLexems.Insert(variablesOutputLocation++, variablesOutput[0]);
                                                returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.colonSymbol, requiredLangLexems));
                                                returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(currentTypeOfVariable, requiredLangLexems));
                                                returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.endOfLine, requiredLangLexems));
                                                returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                languageLexemIndex = variablesOutputLocation;
                                                variablesOutput.Clear();
                                            }
                                            else if (lexemsToConvert.SubType == LexemSubType.stampleOpenSymbol)
                                            {
                                                // Space, name and '(' go in after that keyword.
                                                returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                returnFileLexems.Insert(variablesOutputLocation++, variablesOutput[0]);
                                                returnFileLexems.Insert(variablesOutputLocation++, lexemsToConvert);
                                                functionName = variablesOutput[0]; // на случай, если присвоение в функции
                                                isVariableDef = false;
                                                variablesOutput.Clear();
                                            }
                                            else if (lexemsToConvert.SubType == LexemSubType.stampleCloseSymbol)
                                            {
                                                if (variablesOutput.Count > 0)
                                                {
                                                    returnFileLexems.Insert(variablesOutputLocation++, variablesOutput[0]);
                                                    returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.colonSymbol, requiredLangLexems));
                                                    returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(currentTypeOfVariable, requiredLangLexems));
                                                    isVariableDef = false;
                                                    variablesOutput.Clear();
                                                }
                                                returnFileLexems.Insert(variablesOutputLocation++, lexemsToConvert);
                                                currentTypeOfVariable = LexemSubType.any;
                                            }
                                            else if (lexemsToConvert.SubType == LexemSubType.carriageReturn)
                                            {
                                                // Only a function has a return type; a procedure
                                                // counts as void.
                                                if (currentTypeOfVariable == LexemSubType.any)
                                                    currentTypeOfVariable = LexemSubType.typeVoid;
                                                else
                                                {
                                                    returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.colonSymbol, requiredLangLexems));
                                                    returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(currentTypeOfVariable, requiredLangLexems));
                                                }
                                                returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.endOfLine, requiredLangLexems));
                                                returnFileLexems.Insert(variablesOutputLocation++, lexemsToConvert);
                                                returnFileLexems.Insert(variablesOutputLocation++, FindLexemWithSubType(LexemSubType.blockStart, requiredLangLexems));
                                                returnFileLexems.Insert(variablesOutputLocation++, lexemsToConvert);
                                                languageLexemIndex = returnFileLexems.Count + 1;
                                                f_isSubprogramHeader = false;
                                                currentFunctionType = currentTypeOfVariable;
                                            }
                                        }
                                        else if (requiredLang.Name == "C")
                                        {
                                            // Basic to C: parameters are appended as "type name,
                                            // "; the return type goes in at the header's end.
                                            if (lexemsToConvert.SubType == LexemSubType.commaSymbol)
                                            {
                                                returnFileLexems.Add(FindLexemWithSubType(currentTypeOfVariable, requiredLangLexems));
                                                returnFileLexems.Add(FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                returnFileLexems.Add(variablesOutput[0]);
                                                returnFileLexems.Add(FindLexemWithSubType(LexemSubType.commaSymbol, requiredLangLexems));
                                                returnFileLexems.Add(FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                variablesOutput.Clear();
                                                currentTypeOfVariable = LexemSubType.any;
                                            }
                                            else if (lexemsToConvert.SubType == LexemSubType.stampleOpenSymbol)
                                            {
                                                // Index of the space before the name, where the
                                                // return type is inserted later.
                                                languageLexemIndex = returnFileLexems.Count;
                                                returnFileLexems.Add(FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                returnFileLexems.Add(variablesOutput[0]);
                                                returnFileLexems.Add(lexemsToConvert);
                                                isVariableDef = false;
                                                variablesOutput.Clear();
                                                currentTypeOfVariable = LexemSubType.any;
                                            }
                                            else if (lexemsToConvert.SubType == LexemSubType.stampleCloseSymbol)
                                            {
                                                if (variablesOutput.Count > 0)
                                                {
                                                    returnFileLexems.Add(FindLexemWithSubType(currentTypeOfVariable, requiredLangLexems));
                                                    returnFileLexems.Add(FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                    returnFileLexems.Add(variablesOutput[0]);
                                                    currentTypeOfVariable = LexemSubType.any;
                                                    variablesOutput.Clear();
                                                }
                                                returnFileLexems.Add(lexemsToConvert);
                                            }
                                            else if (lexemsToConvert.SubType == LexemSubType.carriageReturn)
                                            {
                                                // A return type read after Basic parameters, or
                                                // void when none was read, is inserted back at
                                                // languageLexemIndex, the position recorded when
                                                // the parenthesis opened.
                                                if (!(currentTypeOfVariable == LexemSubType.any))
                                                {
                                                    // The return type is inserted at the space before
                                                    // the name.
                                                    returnFileLexems.Add(new Lexem("\n", LexemType.Divider, LexemSubType.carriageReturn));
                                                    returnFileLexems.Insert(languageLexemIndex, FindLexemWithSubType(currentTypeOfVariable, requiredLangLexems));
                                                    returnFileLexems.Add(FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                    currentTypeOfVariable = LexemSubType.any;
                                                }
                                                else
                                                {
                                                    returnFileLexems.Add(new Lexem("\n", LexemType.Divider, LexemSubType.carriageReturn));
                                                    returnFileLexems.Insert(languageLexemIndex, FindLexemWithSubType(LexemSubType.typeVoid, requiredLangLexems));
                                                    returnFileLexems.Add(FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                    currentTypeOfVariable = LexemSubType.any;
                                                }
                                                returnFileLexems.Add(new Lexem("\n", LexemType.Divider, LexemSubType.carriageReturn));
                                                returnFileLexems.Add(FindLexemWithSubType(LexemSubType.blockStart, requiredLangLexems));
                                                returnFileLexems.Add(new Lexem("\n", LexemType.Divider, LexemSubType.carriageReturn));
                                                f_isSubprogramHeader = false;
                                                if (currentTypeOfVariable == LexemSubType.any)
                                                    currentFunctionType = LexemSubType.typeVoid;
                                                else
                                                    currentFunctionType = currentTypeOfVariable;
                                            }
                                        }
                                    }
                                    continue;
                                }
                                // Index rules after an identifier. C "a[i][j]" becomes "a[i, j]"
                                // for Pascal and "a(i, j)" for Basic; Pascal "a[i, j]" becomes
                                // "a[i][j]" for C. A C source's ']' is dropped, and the closer is
                                // inserted before the last lexem when '=' follows.
                                if (f_isArrayIndex) // обращение к элементу массива
                                {
                                    if (f_squareStampleOpen > 0)
                                    {
                                        if (lexemsToConvert.SubType == LexemSubType.stampleOpenSymbol)
                                        {
                                            if (sourceLang.Name == "Pascal" || sourceLang.Name == "C")
                                            {
                                                f_isArrayIndex = false;
                                                continue;
                                            }
                                        }
                                        else if (lexemsToConvert.SubType == LexemSubType.squareStampleOpen)
                                        {
                                            if (f_squareStampleOpen < 2)
                                            {
                                                if (requiredLang.Name == "Basic")
                                                {
                                                    returnFileLexems.Add(FindLexemWithSubType(LexemSubType.stampleOpenSymbol, requiredLangLexems));
                                                    continue;
                                                }
                                            }
                                            else
                                            {
                                                if (requiredLang.Name == "Basic" || requiredLang.Name == "Pascal")
                                                {
                                                    returnFileLexems.Add(FindLexemWithSubType(LexemSubType.commaSymbol, requiredLangLexems));
                                                    returnFileLexems.Add(FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                    continue;
                                                }
                                            }
                                        }
                                        else if (lexemsToConvert.SubType == LexemSubType.squareStampleClose)
                                        {
                                            if (sourceLang.Name != "C")
                                            {
                                                f_isArrayIndex = false;
                                                f_squareStampleOpen = 0;
                                                if (requiredLang.Name == "Basic")
                                                {
                                                    returnFileLexems.Add(FindLexemWithSubType(LexemSubType.stampleCloseSymbol, requiredLangLexems));
                                                    continue;
                                                }
                                            }
                                            else
                                            {
                                                continue;
                                            }
                                        }
                                        else if (lexemsToConvert.SubType == LexemSubType.commaSymbol)
                                        {
                                            if (requiredLang.Name == "C")
                                            {
                                                returnFileLexems.Add(FindLexemWithSubType(LexemSubType.squareStampleClose, requiredLangLexems));
                                                returnFileLexems.Add(FindLexemWithSubType(LexemSubType.squareStampleOpen, requiredLangLexems));
                                                continue;
                                            }
                                        }
                                        else if (lexemsToConvert.SubType == LexemSubType.logicAssign)
                                        {
                                            f_isArrayIndex = false;
                                            if (requiredLang.Name == "Pascal")
                                            {
                                                returnFileLexems.Insert(returnFileLexems.Count - 1, FindLexemWithSubType(LexemSubType.squareStampleClose, requiredLangLexems));
                                            }
                                            else
                                            {
                                                returnFileLexems.Insert(returnFileLexems.Count - 1, FindLexemWithSubType(LexemSubType.stampleCloseSymbol, requiredLangLexems));
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (lexemsToConvert.SubType == LexemSubType.stampleOpenSymbol)
                                        {
                                            // A Basic index uses parentheses. With no '[' seen,
                                            // '(' after an array name becomes '[' in the target,
                                            // and its ')' becomes ']'; a call keeps both.
                                            if (sourceLang.Name == "Basic" && basicArrayNames.Contains(returnFileLexems[returnFileLexems.Count - 1].Content))
                                            {
                                                f_isBasicIndex = true;
                                                returnFileLexems.Add(FindLexemWithSubType(LexemSubType.squareStampleOpen, requiredLangLexems));
                                                continue;
                                            }
                                        }
                                        else if (lexemsToConvert.SubType == LexemSubType.stampleCloseSymbol)
                                        {
                                            // With no '[' open, ')' ends the index or call; it
                                            // becomes ']' only for a Basic array index.
                                            f_isArrayIndex = false;
                                            f_squareStampleOpen = 0;
                                            returnFileLexems.Add(FindLexemWithSubType(f_isBasicIndex ? LexemSubType.squareStampleClose : LexemSubType.stampleCloseSymbol, requiredLangLexems));
                                            f_isBasicIndex = false;
                                            continue;
                                        }
                                    }
                                }
                                else if (isVariableDef) // в объявлениях переменных
                                {
                                    // Initializer lexems are translated one by one, with block
                                    // starts and ends swapped for parentheses.
                                    if (f_additionalDefinitions)
                                    {
                                        if (lexemsToConvert.SubType == LexemSubType.blockStart)
                                            variablesAssign.Add(FindLexemWithSubType(LexemSubType.stampleOpenSymbol, requiredLangLexems));
                                        else if (lexemsToConvert.SubType == LexemSubType.blockEnd)
                                            variablesAssign.Add(FindLexemWithSubType(LexemSubType.stampleCloseSymbol, requiredLangLexems));
                                        else if (lexemsToConvert.SubType == LexemSubType.stampleOpenSymbol)
                                            variablesAssign.Add(FindLexemWithSubType(LexemSubType.blockStart, requiredLangLexems));
                                        else if (lexemsToConvert.SubType == LexemSubType.stampleCloseSymbol)
                                            variablesAssign.Add(FindLexemWithSubType(LexemSubType.blockEnd, requiredLangLexems));
                                        else
                                            variablesAssign.Add(FindLexemWithSubType(lexemsToConvert.SubType, requiredLangLexems));
                                        continue;
                                    }
                                    // In a C declaration '=' starts an initializer, '[' an array
                                    // and '(' a function definition.
                                    if (sourceLang.Name == "C")
                                    {
                                        if (lexemsToConvert.SubType == LexemSubType.logicAssign)
                                        {
                                            f_additionalDefinitions = true;
                                        }
                                        else if (lexemsToConvert.SubType == LexemSubType.squareStampleOpen)
                                        {
                                            f_isArrayDef = true;
                                            arrayDefLocation = languageLexemIndex;
                                            isVariableDef = false;
                                        }
                                        else if (lexemsToConvert.SubType == LexemSubType.stampleOpenSymbol)
                                        {
                                            // A '(' after type and name is a function header. The
                                            // keyword, and for Pascal or Basic the return type and
                                            // terminator, are appended; then space, name and '('
                                            // are inserted after the keyword, leaving
                                            // variablesOutputLocation just past '(' for the
                                            // parameters.
                                            if (!f_isProgramHeader)
                                            {
                                                isVariableDef = false;
                                                f_isSubprogramHeader = true;
                                                f_stampleOpen = 1;
                                                currentFunctionType = currentTypeOfVariable;
                                                // Example: "void p(" appends the procedure keyword
                                                // and a terminator, then inserts " p(" between them.
                                                if (currentTypeOfVariable == LexemSubType.typeVoid)
                                                {
                                                    returnFileLexems.Add(FindLexemWithSubType(LexemSubType.procedure, requiredLangLexems));
                                                    variablesOutputLocation = returnFileLexems.Count;
                                                    returnFileLexems.Add(FindLexemWithSubType(LexemSubType.endOfLine, requiredLangLexems));
                                                }
                                                else
                                                {
                                                    returnFileLexems.Add(FindLexemWithSubType(LexemSubType.function, requiredLangLexems));
                                                    variablesOutputLocation = returnFileLexems.Count;
                                                    if (requiredLang.Name == "Pascal")
                                                        returnFileLexems.Add(
                                                            FindLexemWithSubType(LexemSubType.colonSymbol,
                                                                requiredLangLexems));
                                                    else if (requiredLang.Name == "Basic")
                                                    {
                                                        returnFileLexems.Add(
                                                            FindLexemWithSubType(LexemSubType.spaceSymbol,
                                                                requiredLangLexems));
                                                        returnFileLexems.Add(
                                                            FindLexemWithSubType(LexemSubType.logicAs, requiredLangLexems));
                                                        returnFileLexems.Add(
                                                            FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                    }
                                                    returnFileLexems.Add(FindLexemWithSubType(currentTypeOfVariable, requiredLangLexems));
                                                    returnFileLexems.Add(
                                                        FindLexemWithSubType(LexemSubType.endOfLine, requiredLangLexems));
                                                }
                                                returnFileLexems.Insert(variablesOutputLocation++, 
                                                    FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                returnFileLexems.Insert(variablesOutputLocation++, variablesOutput[0]);
                                                returnFileLexems.Insert(variablesOutputLocation++, lexemsToConvert);
                                                languageLexemIndex = variablesOutputLocation;
                                                functionName = variablesOutput[0]; // на случай, если присвоение в функции

                                                // The name was recorded as a variable; that entry
                                                // leaves the type table.
                                                for (int i = 0; i < forFromTo.Count; i++)
                                                {
                                                    if (forFromTo[i].Content == functionName.Content)
                                                    {
                                                        forFromTo.RemoveAt(i);
                                                        break;
                                                    }
                                                }
                                                variablesOutput.Clear();
                                            }
                                        }
                                    }
                                    else if (sourceLang.Name == "Pascal")
                                    {
                                        // A Pascal begin ends the declarations and is emitted; '='
                                        // in a const block starts the value; '[' starts an array.
                                        if (lexemsToConvert.SubType == LexemSubType.blockStart)
                                        {
                                            isVariableDef = false;
                                            isConstDef = false;
                                            returnFileLexems.Add(FindLexemWithSubType(lexemsToConvert.SubType, requiredLangLexems));
                                        }
                                        else if (lexemsToConvert.SubType == LexemSubType.mathEqual)
                                        {
                                            f_additionalDefinitions = true;
                                        }
                                        else if (lexemsToConvert.SubType == LexemSubType.squareStampleOpen)
                                        {
                                            f_isArrayDef = true;
                                            arrayDefLocation = languageLexemIndex;
                                            isVariableDef = false;
                                        }
                                    }
                                    else if (sourceLang.Name == "Basic")
                                    {
                                        // A Basic declaration such as "Dim a(" starts an array;
                                        // its names are remembered so a later "a(i)" reads as an
                                        // index.
                                        if (lexemsToConvert.SubType == LexemSubType.stampleOpenSymbol)
                                        {
                                            f_isArrayDef = true;
                                            arrayDefLocation = languageLexemIndex;
                                            isVariableDef = false;
                                            foreach (Lexem variableLexem in variablesOutput)
                                                basicArrayNames.Add(variableLexem.Content);
                                        }
                                    }
                                    // Other declaration lexems, such as colons, commas and types,
                                    // are dropped; the declaration is written whole at its end.
                                    continue;
                                }
                                else if (f_isArrayDef) // объявление массива: размерности
                                {
                                    // A comma, or a second '[' in a C source, separates
                                    // dimensions.
                                    if (lexemsToConvert.SubType == LexemSubType.commaSymbol
                                        || (lexemsToConvert.SubType == LexemSubType.squareStampleOpen && f_squareStampleOpen > 1))
                                    {
                                        if (!f_isDim)
                                        {
                                            switch (requiredLang.Name)
                                            {
                                                case "C":
                                                    // C: the names, then "[bound]"; arrayBounds[1] must
                                                    // exist.
                                                    for (int i = 0; i < variablesOutput.Count; i++)
                                                    {
                                                        returnFileLexems.Insert(arrayDefLocation++, variablesOutput[i]);
                                                        if (i != variablesOutput.Count - 1)
                                                            returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.commaSymbol, requiredLangLexems));
                                                    }
                                                    returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.squareStampleOpen, requiredLangLexems));
                                                    returnFileLexems.Insert(arrayDefLocation++, arrayBounds[1]);
                                                    returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.squareStampleClose, requiredLangLexems));
                                                    break;
                                                case "Pascal":
                                                    for (int i = 0; i < variablesOutput.Count; i++)
                                                    {
                                                        returnFileLexems.Insert(arrayDefLocation++, variablesOutput[i]);
                                                        if (i != variablesOutput.Count - 1)
                                                            returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.commaSymbol, requiredLangLexems));
                                                    }
                                                    returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.colonSymbol, requiredLangLexems));
                                                    returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.arrayType, requiredLangLexems));
                                                    returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.squareStampleOpen, requiredLangLexems));
                                                    returnFileLexems.Insert(arrayDefLocation++, new Lexem("1", LexemType.Variable, LexemSubType.constant));
                                                    returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.arrayRange, requiredLangLexems));
                                                    // Pascal's dimension runs from 1 to the last bound;
                                                    // ']' and the type come at the terminator.
                                                    returnFileLexems.Insert(arrayDefLocation++, arrayBounds[arrayBounds.Count - 1]);
                                                    break;
                                                case "Basic":
                                                    returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.varBlock, requiredLangLexems));
                                                    returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                    returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.logicAs, requiredLangLexems));
                                                    returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                    for (int i = 0; i < variablesOutput.Count; i++)
                                                    {
                                                        returnFileLexems.Insert(arrayDefLocation++, variablesOutput[i]);
                                                        if (i != variablesOutput.Count - 1)
                                                            returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.commaSymbol, requiredLangLexems));
                                                    }
                                                    returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                    returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.stampleOpenSymbol, requiredLangLexems));
                                                    returnFileLexems.Insert(arrayDefLocation++, new Lexem("1", LexemType.Variable, LexemSubType.constant));
                                                    returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                    returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.algTo, requiredLangLexems));
                                                    returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                    returnFileLexems.Insert(arrayDefLocation++, arrayBounds[0]);
                                                    break;
                                            }
                                            // The rest of the declaration is completed at its
                                            // terminator.
                                            f_isDim = true;
                                        }
                                        else
                                        {
                                            switch (requiredLang.Name)
                                            {
                                                case "C":
                                                    returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.squareStampleOpen, requiredLangLexems));
                                                    returnFileLexems.Insert(arrayDefLocation++, arrayBounds[1]);
                                                    returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.squareStampleClose, requiredLangLexems));
                                                    break;
                                                case "Pascal":
                                                    returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.commaSymbol, requiredLangLexems));
                                                    returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                    returnFileLexems.Insert(arrayDefLocation++, new Lexem("1", LexemType.Variable, LexemSubType.constant));
                                                    returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.arrayRange, requiredLangLexems));
                                                    returnFileLexems.Insert(arrayDefLocation++, arrayBounds[arrayBounds.Count - 1]);
                                                    break;
                                                case "Basic":
                                                    returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.commaSymbol, requiredLangLexems));
                                                    returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                    returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                    returnFileLexems.Insert(arrayDefLocation++, new Lexem("1", LexemType.Variable, LexemSubType.constant));
                                                    returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                    returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.algTo, requiredLangLexems));
                                                    returnFileLexems.Insert(arrayDefLocation++, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                    returnFileLexems.Insert(arrayDefLocation++, arrayBounds[0]);
                                                    break;
                                            }
                                        }
                                        arrayBounds.Clear();
                                    }
                                    // Bound separators, brackets and of are dropped.
                                    continue;
                                }
                                else if (f_isReadVariable) // read string
                                {
                                    // Quotes toggle f_stringOpen; a closing quote's index is saved
                                    // for a C target.
                                    if (lexemsToConvert.SubType == LexemSubType.stringOpen)
                                    {
                                        if (f_stringOpen)
                                        {
                                            if (requiredLang.Name == "C")
                                                f_writeLn = returnFileLexems.Count;
                                            f_stringOpen = false;
                                        }
                                        else
                                            f_stringOpen = true;
                                    }
                                    // A Basic read takes no parentheses: the call's first '(' and
                                    // ')' become spaces.
                                    if (requiredLang.Name == "Basic")
                                    {
                                        if (lexemsToConvert.SubType == LexemSubType.stampleOpenSymbol && f_stampleOpen < 2)
                                        {
                                            returnFileLexems.Add(FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                            continue;
                                        }
                                        if (lexemsToConvert.SubType == LexemSubType.stampleCloseSymbol && f_stampleClose < 2)
                                        {
                                            returnFileLexems.Add(FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                            continue;
                                        }
                                    }
                                    // For a C source, scanf's format string is dropped: its
                                    // quotes, its text and the comma after it.
                                    if (sourceLang.Name == "C" && (f_stringOpen || lexemsToConvert.SubType == LexemSubType.stringOpen))
                                    {
                                        f_isScanfFormat = true;
                                        continue;
                                    }
                                    // The comma after a dropped format also goes.
                                    if (f_isScanfFormat && lexemsToConvert.SubType == LexemSubType.commaSymbol)
                                    {
                                        f_isScanfFormat = false;
                                        continue;
                                    }
                                    // Index rules as in statements.
                                    if (f_squareStampleOpen > 0)
                                    {
                                        if (lexemsToConvert.SubType == LexemSubType.stampleOpenSymbol)
                                        {
                                            if (sourceLang.Name == "Pascal" || sourceLang.Name == "C")
                                            {
                                                f_isArrayIndex = false;
                                                continue;
                                            }
                                        }
                                        else if (lexemsToConvert.SubType == LexemSubType.squareStampleOpen)
                                        {
                                            if (f_squareStampleOpen < 2)
                                            {
                                                if (requiredLang.Name == "Basic")
                                                {
                                                    returnFileLexems.Add(FindLexemWithSubType(LexemSubType.stampleOpenSymbol, requiredLangLexems));
                                                    continue;
                                                }
                                            }
                                            else
                                            {
                                                if (requiredLang.Name == "Basic" || requiredLang.Name == "Pascal")
                                                {
                                                    returnFileLexems.Add(FindLexemWithSubType(LexemSubType.commaSymbol, requiredLangLexems));
                                                    returnFileLexems.Add(FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                    continue;
                                                }
                                            }
                                        }
                                        else if (lexemsToConvert.SubType == LexemSubType.squareStampleClose)
                                        {
                                            if (sourceLang.Name != "C")
                                            {
                                                f_isArrayIndex = false;
                                                f_squareStampleOpen = 0;
                                                if (requiredLang.Name == "Basic")
                                                {
                                                    returnFileLexems.Add(FindLexemWithSubType(LexemSubType.stampleCloseSymbol, requiredLangLexems));
                                                    continue;
                                                }
                                            }
                                            else
                                            {
                                                continue;
                                            }
                                        }
                                        else if (lexemsToConvert.SubType == LexemSubType.commaSymbol)
                                        {
                                            if (requiredLang.Name == "C")
                                            {
                                                returnFileLexems.Add(FindLexemWithSubType(LexemSubType.squareStampleClose, requiredLangLexems));
                                                returnFileLexems.Add(FindLexemWithSubType(LexemSubType.squareStampleOpen, requiredLangLexems));
                                                continue;
                                            }
                                        }
                                        else if (lexemsToConvert.SubType == LexemSubType.logicAssign)
                                        {
                                            f_isArrayIndex = false;
                                            if (requiredLang.Name == "Pascal")
                                            {
                                                returnFileLexems.Insert(returnFileLexems.Count - 1, FindLexemWithSubType(LexemSubType.squareStampleClose, requiredLangLexems));
                                            }
                                            else
                                            {
                                                returnFileLexems.Insert(returnFileLexems.Count - 1, FindLexemWithSubType(LexemSubType.stampleCloseSymbol, requiredLangLexems));
                                            }
                                        }
                                    }
                                }
                                else if (f_isWriteVariable) // write (
                                {
                                    if (lexemsToConvert.SubType == LexemSubType.stringOpen)
                                    {
                                        if (f_stringOpen)
                                        {
                                            if (requiredLang.Name == "C")
                                                f_writeLn = returnFileLexems.Count;
                                            f_stringOpen = false;
                                        }
                                        else
                                            f_stringOpen = true;
                                    }
                                    if (requiredLang.Name == "Basic")
                                    {
                                        if (lexemsToConvert.SubType == LexemSubType.stampleOpenSymbol && f_stampleOpen < 2)
                                        {
                                            returnFileLexems.Add(FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                            continue;
                                        }
                                        if (lexemsToConvert.SubType == LexemSubType.stampleCloseSymbol && f_stampleClose < 2)
                                        {
                                            returnFileLexems.Add(FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                            continue;
                                        }
                                        // A Basic write separates items with ';', so a comma
                                        // between items becomes " ; ".
                                        if (lexemsToConvert.SubType == LexemSubType.commaSymbol)
                                        {
                                            if (!(f_stringOpen))
                                            {
                                                returnFileLexems.Add(FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                returnFileLexems.Add(new Lexem(";", LexemType.Divider, LexemSubType.any));
                                                returnFileLexems.Add(FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                            }
                                            continue;
                                        }
                                    }
                                    if (f_squareStampleOpen > 0)
                                    {
                                        if (lexemsToConvert.SubType == LexemSubType.stampleOpenSymbol)
                                        {
                                            if (sourceLang.Name == "Pascal" || sourceLang.Name == "C")
                                            {
                                                f_isArrayIndex = false;
                                                continue;
                                            }
                                        }
                                        else if (lexemsToConvert.SubType == LexemSubType.squareStampleOpen)
                                        {
                                            if (f_squareStampleOpen < 2)
                                            {
                                                if (requiredLang.Name == "Basic")
                                                {
                                                    returnFileLexems.Add(FindLexemWithSubType(LexemSubType.stampleOpenSymbol, requiredLangLexems));
                                                    continue;
                                                }
                                            }
                                            else
                                            {
                                                if (requiredLang.Name == "Basic" || requiredLang.Name == "Pascal")
                                                {
                                                    returnFileLexems.Add(FindLexemWithSubType(LexemSubType.commaSymbol, requiredLangLexems));
                                                    returnFileLexems.Add(FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                                                    continue;
                                                }
                                            }
                                        }
                                        else if (lexemsToConvert.SubType == LexemSubType.squareStampleClose)
                                        {
                                            if (sourceLang.Name != "C")
                                            {
                                                f_isArrayIndex = false;
                                                f_squareStampleOpen = 0;
                                                if (requiredLang.Name == "Basic")
                                                {
                                                    returnFileLexems.Add(FindLexemWithSubType(LexemSubType.stampleCloseSymbol, requiredLangLexems));
                                                    continue;
                                                }
                                            }
                                            else
                                            {
                                                continue;
                                            }
                                        }
                                        else if (lexemsToConvert.SubType == LexemSubType.commaSymbol)
                                        {
                                            if (requiredLang.Name == "C")
                                            {
                                                returnFileLexems.Add(FindLexemWithSubType(LexemSubType.squareStampleClose, requiredLangLexems));
                                                returnFileLexems.Add(FindLexemWithSubType(LexemSubType.squareStampleOpen, requiredLangLexems));
                                                continue;
                                            }
                                        }
                                        else if (lexemsToConvert.SubType == LexemSubType.logicAssign)
                                        {
                                            f_isArrayIndex = false;
                                            if (requiredLang.Name == "Pascal")
                                            {
                                                returnFileLexems.Insert(returnFileLexems.Count - 1, FindLexemWithSubType(LexemSubType.squareStampleClose, requiredLangLexems));
                                            }
                                            else
                                            {
                                                returnFileLexems.Insert(returnFileLexems.Count - 1, FindLexemWithSubType(LexemSubType.stampleCloseSymbol, requiredLangLexems));
                                            }
                                        }
                                    }
                                }
                            }

                            // Default: the target lexem with the same subtype; when the target has
                            // none, FindLexemWithSubType gives an empty placeholder, which the
                            // final cleanup removes.
                            returnFileLexems.Add(FindLexemWithSubType(lexemsToConvert.SubType, requiredLangLexems));
                        }
                    }
                }                
            }
            // Итоговая правка под целевой язык
            switch (requiredLang.Name)
            {
                case "Pascal":
                    {
                        // The Pascal header takes slots 0–3: keyword, space, name and terminator.
                        // The newline at index 6 counts those four inserted lexems, so it lands
                        // after the first two lexems of the translated body, or at the end of a
                        // shorter one.
                        returnFileLexems.Insert(0, FindLexemWithSubType(LexemSubType.programStart, requiredLangLexems));
                        returnFileLexems.Insert(1, FindLexemWithSubType(LexemSubType.spaceSymbol, requiredLangLexems));
                        // Fixed program name.
                        returnFileLexems.Insert(2, new Lexem("program_1", LexemType.Variable, LexemSubType.any));
                        returnFileLexems.Insert(3, FindLexemWithSubType(LexemSubType.endOfLine, requiredLangLexems));
                        returnFileLexems.Insert(Math.Min(6, returnFileLexems.Count), new Lexem("\n", LexemType.Divider, LexemSubType.carriageReturn));
                        // A Basic source has no explicit main end, so the block is closed here
                        // before the program end.
                        if (sourceLang.Name == "Basic")
                        {
                            returnFileLexems.Add(FindLexemWithSubType(LexemSubType.blockEnd, requiredLangLexems));
                        }
                        returnFileLexems.Add(FindLexemWithSubType(LexemSubType.programEnd, requiredLangLexems));
                        // Index just past the previous block end, where a terminator goes if
                        // another block end follows.
                        int endOfLineLocation = 0;
                        bool f_variableFirstMet = false;
                        bool f_variableDefinitionCompleted = false;
                        bool f_isSubDef = false;
                        int varBlockLocation = 0;
                        int stampleDepth = 0; // parameter lists hold no var block
                        // After each block end except the first, a terminator is inserted right
                        // after the previous block end. Example: "end" at 10 and "end" at 20: the
                        // second inserts ';' at 11, and i moves to 21, past the shifted element.
                        for (int i = 0; i < returnFileLexems.Count; i++)
                        {
                            if (returnFileLexems[i].SubType == LexemSubType.blockEnd)
                            {
                                if (f_variableFirstMet)
                                {
                                    returnFileLexems.Insert(endOfLineLocation,
                                         FindLexemWithSubType(LexemSubType.endOfLine, requiredLangLexems));
                                    i++;
                                }
                                else
                                    f_variableFirstMet = true;
                                endOfLineLocation = i + 1;
                            }
                            else if (returnFileLexems[i].SubType == LexemSubType.algElse)
                            {
                                // An else after end: the end before it gets no terminator, so the
                                // pairing restarts.
                                f_variableFirstMet = false;
                            }
                            else if (returnFileLexems[i].SubType == LexemSubType.procedure || returnFileLexems[i].SubType == LexemSubType.function)
                            {
                                f_isSubDef = true;
                            }
                            else if (returnFileLexems[i].SubType == LexemSubType.stampleOpenSymbol)
                            {
                                // Parentheses are tracked so parameter lists are never taken for
                                // var declarations.
                                stampleDepth++;
                            }
                            else if (returnFileLexems[i].SubType == LexemSubType.stampleCloseSymbol)
                            {
                                stampleDepth--;
                            }
                            else if (returnFileLexems[i].SubType == LexemSubType.endOfLine)
                            {
                                // A subprogram header ends at its terminator outside parentheses;
                                // its local declarations then get their own var keyword.
                                if (f_isSubDef && stampleDepth == 0)
                                {
                                    f_isSubDef = false;
                                    f_variableDefinitionCompleted = false;
                                }
                            }
                            // A var keyword is inserted before the first "name :" pair outside
                            // parentheses. It is inserted again after each procedure or function
                            // header ends with its terminator, so every subprogram gets its own var
                            // block.
                            if (f_variableDefinitionCompleted == false && stampleDepth == 0)
                            {
                                if (returnFileLexems[i].SubType == LexemSubType.variable)
                                {
                                    varBlockLocation = i;
                                    // i + 1 exists here, because the program end lexem appended
                                    // last is never a variable.
                                    if (returnFileLexems[i + 1].SubType == LexemSubType.colonSymbol)
                                    {
                                        // перед первым объявлением переменных вставляем блок var
                                        returnFileLexems.Insert(varBlockLocation++,
                                            new Lexem("\n", LexemType.Divider, LexemSubType.carriageReturn));
                                        returnFileLexems.Insert(varBlockLocation++,
                                            FindLexemWithSubType(LexemSubType.varBlock, requiredLangLexems));
                                        returnFileLexems.Insert(varBlockLocation++,
                                            new Lexem("\n", LexemType.Divider, LexemSubType.carriageReturn));
                                        // i is not advanced, so the loop meets the name again, by
                                        // which time the flag is set.
                                        f_variableDefinitionCompleted = true;
                                    }
                                }
                            }
                        }
                        break;
                    }
                case "C":
                    {
                        // удаление ; после закрывающей скобки блока
                        for (int i = 0; i < returnFileLexems.Count; i++)
                        {
                            // Removes a terminator right after a closing brace.
                            if (returnFileLexems[i].SubType == LexemSubType.blockEnd)
                            {
                                if (returnFileLexems[i + 1].SubType == LexemSubType.endOfLine)
                                {
                                    returnFileLexems.RemoveAt(i + 1);
                                }
                            }
                        }
                        // добавление конца программы
                        if (sourceLang.Name == "Basic")
                        {
                            // For a Basic source the closing brace of the main opened earlier is
                            // added.
                            returnFileLexems.Add(FindLexemWithSubType(LexemSubType.blockEnd, requiredLangLexems));
                        }
                        break;
                    }
            }

            // удаление пустых лексем и лишних переносов
            int index = 1;
            // This removes empty-content lexems, which include every placeholder from
            // FindLexemWithSubType, and any newline or space directly after a newline. index stays
            // in place after a removal so the element that shifted into that slot is checked too,
            // up to the last lexem. The first lexem is never examined.
            while (index < returnFileLexems.Count)
            {
                // Null content is removed as well as empty.
                if(returnFileLexems[index].Content == "" || returnFileLexems[index].Content == null)
                {
                    returnFileLexems.RemoveAt(index);
                }
                else if ((returnFileLexems[index].Content == "\n" || returnFileLexems[index].Content == " ")
                    && returnFileLexems[index - 1].Content == "\n")
                {
                    // Example: "\n", "\n", " ", "x" keeps the first newline, removes the second,
                    // then the space, leaving "\n", "x".
                    returnFileLexems.RemoveAt(index);
                }
                else
                    index++;
            }
            
            return returnFileLexems;
        }

        /// <summary>
        /// Поиск подходящей лексемы по имени
        /// </summary>
        /// <param name="name"> Имя, которое необходимо найти </param>
        /// <param name="sourceLangLex"> Лексемы языка, в котором собираемся искать </param>
        private static Lexem FindLexemByName(string name, List<Lexem> sourceLangLex)
        {
            // Linear search in list order; the first entry whose Content matches ignoring case
            // wins, so "BEGIN" finds "begin".
            foreach (Lexem l in sourceLangLex)
            {
                if (name.ToLower() == l.Content.ToLower())
                {
                    return l;
                }
            }
            // A fallback for words the language does not define: a leading digit makes a constant,
            // so "10" is a constant and "x1" a variable. name must be non-empty, since name[0] is
            // read.
            if (Char.IsDigit(name[0]))
            {
                return new Lexem(name, LexemType.Variable, LexemSubType.constant);
            }
            return new Lexem(name, LexemType.Variable, LexemSubType.variable);
        }
        /// <summary>
        /// Overload for a single divider character.
        /// </summary>
        private static Lexem FindLexemByName(char name, List<Lexem> sourceLangLex)
        {
            return FindLexemByName(name.ToString(), sourceLangLex);
        }
        /// <summary>
        /// Single-character membership test used to spot divider characters.
        /// </summary>
        private static bool CheckLexemContaining(char name, List<Lexem> sourceLangLex)
        {
            return CheckLexemContaining(name.ToString(), sourceLangLex);
        }
        /// <summary>
        /// Exact, case-sensitive comparison, unlike FindLexemByName; an empty list gives false.
        /// </summary>
        private static bool CheckLexemContaining(string name, List<Lexem> sourceLangLex)
        {
            foreach (Lexem l in sourceLangLex)
            {
                if (name == l.Content)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// True when any lexem in the list has the subtype.
        /// </summary>
        private static bool CheckLexemContaining(LexemSubType lst, List<Lexem> sourceLangLex)
        {
            foreach (Lexem l in sourceLangLex)
            {
                if (lst == l.SubType)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Returns the first lexem of the subtype, in list order.
        /// </summary>
        private static Lexem FindLexemWithSubType(LexemSubType lst, List<Lexem> inputLexem)
        {
            foreach (Lexem l in inputLexem)
            {
                if (lst == l.SubType)
                    return l;
            }
            // Placeholder for a subtype the language lacks: empty Content, Type Variable, SubType
            // any. LexemTranslate's final cleanup removes it; checks made before that cleanup see
            // these values.
            return new Lexem("", LexemType.Variable, LexemSubType.any);
        }
    }
}
