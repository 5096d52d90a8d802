/*
 * Parse node in the SQL parse tree whose Parse throws an Exception on every call, consuming no
 * tokens.
 */
using System;

namespace Generator
{
    class TableValueConstructorNode : INode
    {
        public void Parse(SqlParseContext context)
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
