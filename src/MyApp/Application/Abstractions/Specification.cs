using System.Linq.Expressions;

namespace MyApp.Application.Abstractions.Specifications
{
    /// <summary>
    /// A rule over an entity, as an expression that a query can translate.
    /// </summary>
    public abstract class Specification<T>
    {
        public abstract Expression<Func<T, bool>> ToExpression();

        public Specification<T> And(Specification<T> other) => new AndSpecification(this, other);

        private class AndSpecification(Specification<T> left, Specification<T> right) : Specification<T>
        {
            // Both rules are joined over one parameter, so the result stays translatable.
            public override Expression<Func<T, bool>> ToExpression()
            {
                var leftExpr = left.ToExpression();
                var rightExpr = right.ToExpression();
                var rightBody = new ParameterReplacer(rightExpr.Parameters[0], leftExpr.Parameters[0]).Visit(rightExpr.Body);
                return Expression.Lambda<Func<T, bool>>(Expression.AndAlso(leftExpr.Body, rightBody), leftExpr.Parameters);
            }
        }

        private class ParameterReplacer(ParameterExpression from, ParameterExpression to) : ExpressionVisitor
        {
            protected override Expression VisitParameter(ParameterExpression node) => node == from ? to : node;
        }
    }
}
