/*
 * Lexer that reads characters from a stream and produces one token per GetToken call. Def names
 * the token kind and Str holds its text. A single pushed-back character gives one character of
 * lookahead for identifiers, numbers and the comment markers. Spaces and tabs are skipped, but
 * carriage returns and line feeds come back as CR and LF tokens, and comment markers are returned
 * as tokens for the parse context to act on. The returned Token is one shared object that the next
 * call overwrites.
 */
using System;
using System.Text;
using System.IO;

namespace Generator
{
    /// <summary>
    /// Def is the kind the parser matches on, and Str is the source text, with keywords kept in
    /// their original case. Type is set only to EOF at the start of each scan.
    /// </summary>
    class Token : ICloneable
    {
        public string Def = "";

        public string Str = "";

        public string Type = "";

        #region ICloneable メンバ

        public object Clone()
        {
            Token token = new Token();
            token.Def = this.Def;
            token.Str = this.Str;
            token.Type = this.Type;
            return token;
        }

        #endregion
    }

    class SqlScanner
    {
        private Token token;
        StreamReader input;
        /// <summary>
        /// Holds the pushed-back character, or -1 when empty. End of stream is also -1, so pushing
        /// it back leaves the slot empty and the next read calls Read again, which again returns
        /// -1.
        /// </summary>
        int ungetChar;

        public SqlScanner(Stream input)
        {
            this.token = new Token();
            this.ungetChar = -1;
            // Encoding.Default is UTF-8 on .NET, so a script is read as UTF-8 unless it starts with
            // another byte order mark.
            this.input = new StreamReader(input, Encoding.Default);
        }

        public void Close()
        {
            this.input.Close();
        }

        private bool IsEOF(int c)
        {
            return c == '\x1a' || c < 0;
        }

        private bool IsWhiteSpace(int c)
        {
            // CR and LF are excluded so that they become their own tokens. For c of -1 the cast
            // gives U+FFFF, which is not whitespace, a letter or a digit.
            return Char.IsWhiteSpace((Char)c) && c != '\r' && c != '\n';
        }

        private bool IsLetter(int c)
        {
            return Char.IsLetter((Char)c);
        }

        private bool IsDigit(int c)
        {
            return Char.IsDigit((Char)c);
        }

        /// <summary>
        /// Case-insensitive keyword test. Words not listed here come back from the scanner as
        /// IDENT.
        /// </summary>
        private bool IsReserved(string str)
        {
            switch (str.ToUpper())
            {
                case "CREATE":
                    return true;
                case "TABLE":
                    return true;
                case "NOT":
                    return true;
                case "NULL":
                    return true;
                case "CONSTRAINT":
                    return true;
                case "PRIMARY":
                    return true;
                case "UNIQUE":
                    return true;
                case "FOREIGN":
                    return true;
                case "KEY":
                    return true;
                case "REFERENCES":
                    return true;
                case "ON":
                    return true;
                case "DELETE":
                    return true;
                case "UPDATE":
                    return true;
                case "NO":
                    return true;
                case "ACTION":
                    return true;
                case "CASCADE":
                    return true;
                case "SET":
                    return true;
                case "DEFAULT":
                    return true;
                case "CHAR":
                    return true;
                case "CHARACTER":
                    return true;
                case "VARYING":
                    return true;
                case "VARCHAR":
                    return true;
                case "NATIONAL":
                    return true;
                case "CLOB":
                    return true;
                case "NCHAR":
                    return true;
                case "NVARCHAR":
                    return true;
                case "NCLOB":
                    return true;
                case "BLOB":
                    return true;
                case "INTEGER":
                    return true;
                case "INT":
                    return true;
                case "SMALLINT":
                    return true;
                case "DECIMAL":
                    return true;
                case "DEC":
                    return true;
                case "NUMERIC":
                    return true;
                case "REAL":
                    return true;
                case "FLOAT":
                    return true;
                case "DOUBLE":
                    return true;
                case "PRECISION":
                    return true;
                case "DATE":
                    return true;
                case "TIME":
                    return true;
                case "TIMESTAMP":
                    return true;
                case "INTERVAL":
                    return true;
                case "BOOLEAN":
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns the pushed-back character and empties the slot, or reads the next character when
        /// the slot is empty. A result of -1 means end of stream.
        /// </summary>
        public int GetCharacter()
        {
            int c = -1;
            if (this.ungetChar == -1)
            {
                c = input.Read();
            }
            else
            {
                c = this.ungetChar;
                this.ungetChar = -1;
            }
            return c;
        }

        public void UngetCharacter(int c)
        {
            if (this.ungetChar != -1)
            {
                // Only one character can be pushed back, so a second push before a read throws.
                throw new System.InvalidOperationException();
            }
            this.ungetChar = c;
        }

        public Token GetToken()
        {
            // Resets the shared token to EOF. A character that matches no branch below, such as an
            // equals sign, is consumed and comes back as this EOF token with empty text.
            this.token.Str = "";
            this.token.Def = "EOF";
            this.token.Type = "EOF";

            int c = this.GetCharacter();
            for (; IsWhiteSpace(c); c = GetCharacter()) ;

            StringBuilder text = new StringBuilder();
            if ((IsLetter(c) || c == '_'))
            {
                for (; IsLetter(c) || IsDigit(c) || c == '_'; c = GetCharacter())
                {
                    text.Append((char)c);
                }
                // The character that ended the identifier is pushed back for the next call.
                this.UngetCharacter(c);
                this.token.Str = text.ToString();
                if (this.IsReserved(this.token.Str))
                {
                    // Keywords use the upper-cased text as Def, so varchar gives Def VARCHAR and
                    // Str varchar.
                    this.token.Def = this.token.Str.ToUpper();
                }
                else
                {
                    this.token.Def = "IDENT";
                }
            }
            else if (this.IsDigit(c))
            {
                // Unsigned digit runs are NUM. A period after the digits makes the token DBL, so
                // "12.5" is one DBL token.
                for (; this.IsDigit(c); c = GetCharacter())
                {
                    text.Append((char)c);
                }
                this.token.Def = "NUM";
                if (c == '.')
                {
                    this.token.Def = "DBL";
                    text.Append((char)c);
                    for (c = GetCharacter(); this.IsDigit(c); c = GetCharacter())
                    {
                        text.Append((char)c);
                    }
                }
                this.UngetCharacter(c);
                this.token.Str = text.ToString();
            }
            else if (c == '\'')
            {
                // The opening quote is dropped and the closing quote is consumed without being
                // stored. Two quotes in a row stand for one quote in the text. At end of stream the
                // literal stops with whatever text was read.
                for (c = GetCharacter(); c != -1; c = GetCharacter())
                {
                    if (c == '\'' && (c = GetCharacter()) != '\'')
                    {
                        this.UngetCharacter(c);
                        break;
                    }
                    text.Append((char)c);
                }
                this.token.Str = text.ToString();
                this.token.Def = "STR";
            }
            else if (c == '-')
            {
                // One minus sign is MINUS, and two make LINECOMMENT. The rest of the line is left
                // for the parse context to skip.
                text.Append((char)c);
                c = GetCharacter();
                if (c == '-')
                {
                    text.Append((char)c);
                    this.token.Def = "LINECOMMENT";
                }
                else
                {
                    this.token.Def = "MINUS";
                    this.UngetCharacter(c);
                }
                this.token.Str = text.ToString();
            }
            else if (c == '/')
            {
                text.Append((char)c);
                c = GetCharacter();
                // A slash followed by a star opens a block comment, and a lone slash is DIV with
                // the next character pushed back.
                if (c == '*')
                {
                    text.Append((char)c);
                    this.token.Def = "BEGINCOMMENT";
                }
                else
                {
                    this.UngetCharacter(c);
                    this.token.Def = "DIV";
                }
                this.token.Str = text.ToString();
            }
            else if (c == '*')
            {
                text.Append((char)c);
                c = GetCharacter();
                // A star followed by a slash closes a block comment, and a lone star is MUL.
                if (c == '/')
                {
                    text.Append((char)c);
                    this.token.Def = "ENDCOMMENT";
                }
                else
                {
                    this.UngetCharacter(c);
                    this.token.Def = "MUL";
                }
                this.token.Str = text.ToString();
            }
            else if (c == '+')
            {
                this.token.Str = "+";
                this.token.Def = "PLUS";
            }
            else if (c == ';')
            {
                this.token.Str = ";";
                this.token.Def = "SEMICOLON";
            }
            else if (c == ',')
            {
                this.token.Str = ",";
                this.token.Def = "COMMA";
            }
            else if (c == '.')
            {
                this.token.Str = ".";
                this.token.Def = "PERIOD";
            }
            else if (c == '(')
            {
                this.token.Str = "(";
                this.token.Def = "OPEN";
            }
            else if (c == ')')
            {
                this.token.Str = ")";
                this.token.Def = "CLOSE";
            }
            else if (c == '\r')
            {
                // Each line-break character is its own token, so a CR LF pair yields CR and then
                // LF.
                this.token.Str = "CR";
                this.token.Def = "CR";
            }
            else if (c == '\n')
            {
                this.token.Str = "LF";
                this.token.Def = "LF";
            }
            else if (c == -1)
            {
                this.token.Def = "EOF";
            }

            return this.token;
        }
    }
}
