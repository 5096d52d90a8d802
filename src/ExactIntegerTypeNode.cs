/*
 * Maps SMALLINT to SmallInt, and INTEGER or INT to Int, then consumes that keyword.
 */
namespace Generator
{
    class ExactIntegerTypeNode : IDataTypeNode
    {
        private SqlDataTypes type;

        public SqlDataType GetDataType()
        {
            return new SqlDataType(this.type);
        }

        public void Parse(SqlParseContext context)
        {
            if (context.Match("SMALLINT"))
            {
                this.type = SqlDataTypes.SmallInt;
            }
            else
            {
                // Anything other than SMALLINT is classed as Int before SkipTokenAny consumes the
                // token.
                this.type = SqlDataTypes.Int;
            }

            context.SkipTokenAny("INTEGER", "INT", "SMALLINT");
        }
    }
}
