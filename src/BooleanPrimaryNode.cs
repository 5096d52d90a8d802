/*
 * Parses a boolean primary by delegating entirely to PredicateNode and keeping the resulting node.
 */
namespace Generator
{
    class BooleanPrimaryNode : INode
    {
        PredicateNode predicate;

        public void Parse(SqlParseContext context)
        {
            predicate = new PredicateNode();
            predicate.Parse(context);
        }
    }
}
