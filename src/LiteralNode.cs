/*
 * Parses an optionally signed number or a string literal into value.
 */
namespace Generator
{
    class LiteralNode : INode
    {
        private string value;
        private SignNode signNode;

        /// <summary>
        /// If the token is none of PLUS, MINUS, NUM, DBL or STR, nothing is consumed and value
        /// stays null.
        /// </summary>
        public void Parse(SqlParseContext context)
        {
            if (context.MatchAny("PLUS", "MINUS", "NUM", "DBL"))
            {
                // The sign is parsed first so that value captures the numeric token after it; -5
                // keeps the sign in signNode and the number's text in value.
                if (context.MatchAny("PLUS", "MINUS"))
                {
                    this.signNode = new SignNode();
                    this.signNode.Parse(context);
                }

                this.value = context.Value;

                context.SkipTokenAny("NUM", "DBL");

            }
            else if (context.Match("STR"))
            {
                this.value = context.Value;
                context.SkipToken("STR");
            }
        }
    }
}
