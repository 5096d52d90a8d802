/*
 * Gives the recursive-descent parser one token of lookahead over the scanner. The constructor
 * loads the first token, and each successful SkipToken or SkipTokenAny advances while keeping a
 * copy of the old token as PreviousToken. Advancing drops CR and LF tokens and the content of both
 * comment styles, so parse nodes see only significant tokens. Match tests the token's Def kind,
 * not its text.
 */
using System;

namespace Generator
{
    class SqlParseContext
    {
        private SqlScanner scanner;
        private Token token;
        private Token prevToken;

        public SqlParseContext(SqlScanner scanner)
        {
            this.scanner = scanner;
            this.token = null;
            this.prevToken = null;
            // Loads the first token so that Match and Value work before anything has been skipped.
            this.NextToken();
        }

        public void SkipToken(string str)
        {
            if (this.Match(str))
            {
                NextToken();
            }
            else
            {
                throw new System.Exception("Expected " + str + ".");
            }
        }

        public void SkipTokenAny(params string[] args)
        {
            if (this.MatchAny(args))
            {
                NextToken();
            }
            else
            {
                throw new System.Exception();
            }
        }

        public string Value
        {
            get { return this.CurrentToken.Str; }
        }

        public int ValueAsInt32
        {
            // int.Parse throws FormatException for text that is not an integer and
            // OverflowException for values outside Int32.
            get { return int.Parse(this.CurrentToken.Str); }
        }

        private void NextToken()
        {
            bool lineComment = false;
            bool blockComment = false;
            if (this.token != null)
            {
                // The scanner reuses one Token object, so the old token must be cloned before the
                // next GetToken overwrites it.
                this.prevToken = this.token.Clone() as Token;
            }
            this.token = scanner.GetToken();
            // A block comment ends at the first ENDCOMMENT, with no nesting. A line comment ends
            // at a CR or LF token, which the next pass skips through the CR/LF branch. EOF stops
            // the loop even inside an open comment.
            while (!Match("EOF"))
            {
                if (blockComment)
                {
                    if (Match("ENDCOMMENT"))
                    {
                        blockComment = false;
                    }
                    this.token = scanner.GetToken();
                }
                else if (lineComment)
                {
                    if (Match("CR") || Match("LF"))
                    {
                        lineComment = false;
                    }
                    else
                    {
                        this.token = scanner.GetToken();
                    }
                }
                else if (Match("BEGINCOMMENT"))
                {
                    blockComment = true;
                    this.token = scanner.GetToken();
                }
                else if (Match("LINECOMMENT"))
                {
                    lineComment = true;
                    this.token = scanner.GetToken();
                }
                else if (Match("CR") || Match("LF"))
                {
                    this.token = scanner.GetToken();
                }
                else
                {
                    break;
                }
            }
        }

        public bool Match(string str)
        {
            // string.Equals is an ordinal, case-sensitive comparison. This works because the
            // scanner upper-cases keyword kinds and uses fixed upper-case names for the others.
            return str.Equals(this.token.Def);
        }

        public bool MatchAny(params string[] args)
        {
            foreach (string t in args)
            {
                if (t.Equals(this.token.Def))
                {
                    return true;
                }
            }
            return false;
        }

        public Token CurrentToken
        {
            get { return this.token; }
        }

        public Token PreviousToken
        {
            get { return this.prevToken; }
        }
    }
}
