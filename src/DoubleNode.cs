/*
 * Parses DOUBLE with an optional trailing PRECISION keyword; both spellings yield Double with no
 * precision.
 */
using System;

namespace Generator
{
    class DoubleNode : IDataTypeNode
    {
        private SqlDataTypes type;

        public void Parse(SqlParseContext context)
        {
            this.type = SqlDataTypes.Double;

            context.SkipToken("DOUBLE");

            if (context.Match("PRECISION"))
            {
                context.SkipToken("PRECISION");
            }
        }

        public SqlDataType GetDataType()
        {
            return new SqlDataType(this.type);
        }
    }
}
