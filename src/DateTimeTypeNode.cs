/*
 * Maps DATE, TIME or TIMESTAMP to the matching SqlDataTypes value and then consumes that keyword.
 */
namespace Generator
{
    class DateTimeTypeNode : IDataTypeNode
    {
        private SqlDataTypes type;

        public SqlDataType GetDataType()
        {
            return new SqlDataType(this.type);
        }

        public void Parse(SqlParseContext context)
        {
            if (context.Match("DATE"))
            {
                this.type = SqlDataTypes.Date;
            }
            else if (context.Match("TIME"))
            {
                this.type = SqlDataTypes.Time;
            }
            else
            {
                // Any token other than DATE or TIME is classed as TimeStamp; the token itself is
                // consumed by the SkipTokenAny call below.
                this.type = SqlDataTypes.TimeStamp;

            }

            context.SkipTokenAny("DATE", "TIME", "TIMESTAMP");
        }
    }
}
