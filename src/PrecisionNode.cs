namespace Generator
{
    /// <summary>
    /// Reads a single NUM token as an int, for example 53 in FLOAT(53).
    /// </summary>
    class PrecisionNode : INode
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
