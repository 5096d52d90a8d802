/*
 * Holds one parsed column type: its kind and an optional precision and scale, where character
 * types put their declared length in the precision slot. The chained constructors set any omitted
 * value to null, and the class has no setters.
 */
using System;

namespace Generator
{
    public class SqlDataType
    {
        private SqlDataTypes type;

        public SqlDataTypes Type
        {
            get { return this.type; }
        }
        private int? precision;
        public int? Precision
        {
            get { return this.precision; }
        }
        private int? scale;
        public int? Scale
        {
            get { return this.scale; }
        }

        public SqlDataType(SqlDataTypes type)
            : this(type, null)
        {
        }

        public SqlDataType(SqlDataTypes type, int? precision)
            : this(type, precision, null)
        {
        }

        public SqlDataType(SqlDataTypes type, int? precision, int? scale)
        {
            this.type = type;
            this.precision = precision;
            this.scale = scale;
        }
    }
}
