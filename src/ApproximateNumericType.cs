/*
 * Parses a floating-point column type and reports it as an SqlDataType. FLOAT maps to Double with
 * an optional parenthesized precision, and REAL maps to Real. Any other token is handed to
 * DoubleNode, which expects DOUBLE with an optional PRECISION. Parse must run before GetDataType.
 */
using System;

namespace Generator
{
    class ApproximateNumericType : IDataTypeNode
    {
        private SqlDataTypes type;
        private PrecisionNode precisionNode;

        public void Parse(SqlParseContext context)
        {
            if (context.Match("FLOAT"))
            {
                this.type = SqlDataTypes.Double;

                context.SkipToken("FLOAT");

                // FLOAT ( <OPEN> <Num> <CLOSE> )?
                if (context.Match("OPEN"))
                {
                    context.SkipToken("OPEN");
                    this.precisionNode = new PrecisionNode();
                    this.precisionNode.Parse(context);
                    context.SkipToken("CLOSE");
                }
            }
            else if (context.Match("REAL"))
            {
                this.type = SqlDataTypes.Real;

                context.SkipToken("REAL");
            }
            else
            {
                // Fallback for DOUBLE [PRECISION]: only the type is taken from DoubleNode, so
                // precisionNode stays null on this path.
                DoubleNode doubleNode = new DoubleNode();
                doubleNode.Parse(context);

                this.type = doubleNode.GetDataType().Type;
            }
        }

        public SqlDataType GetDataType()
        {
            // Precision is present only for FLOAT(n). FLOAT(53) yields (Double, 53), while REAL or
            // DOUBLE yield a null precision.
            int? precision = this.precisionNode != null ? this.precisionNode.Value : (int?)null;
            return new SqlDataType(this.type, precision);
        }
    }
}
