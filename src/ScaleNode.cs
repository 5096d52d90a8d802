/*
 * Reads one NUM token as an int; the value is read before SkipToken advances past the token.
 */
namespace Generator
{
    class ScaleNode : INode
    {
        private int value;

        public int Value
        {
            get { return this.value; }
        }

        public void Parse(SqlParseContext context)
        {
            this.value = context.ValueAsInt32;
            context.SkipToken("NUM");
        }
    }
}
