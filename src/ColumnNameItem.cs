/*
 * Reads one identifier. The token's text is captured before SkipToken advances past IDENT;
 * otherwise the next token's value would be stored.
 */
namespace Generator
{
    class ColumnNameItem : INode
    {
        private string identifier;

        public void Parse(SqlParseContext context)
        {
            this.identifier = context.Value;
            context.SkipToken("IDENT");
        }

        public string Value
        {
            get
            {
                return this.identifier;
            }
        }
    }
}
