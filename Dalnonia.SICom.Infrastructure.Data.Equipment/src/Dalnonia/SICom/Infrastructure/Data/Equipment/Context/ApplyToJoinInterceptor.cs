/*
 * Rewrites store-level query trees so that OUTER APPLY and CROSS APPLY become LEFT OUTER JOIN and
 * INNER JOIN. TreeCreated runs the nested rewriter over each store-space query, and the rewriter
 * visits applies bottom-up. For each apply, Decorrelate strips the one outer-column equality from
 * the right side and returns a function that reads the matching inner column. One Correlation
 * object per apply carries the outer variable and the outer column found, so every branch of a
 * union must compare the same column. VariableFinder and VariableReplacer find and swap variable
 * references by name while expressions are rebound.
 */
namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Context
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity.Core.Common.CommandTrees;
    using System.Data.Entity.Core.Common.CommandTrees.ExpressionBuilder;
    using System.Data.Entity.Core.Metadata.Edm;
    using System.Data.Entity.Infrastructure.Interception;
    using System.Linq;

    /// <summary>
    /// The SQLite provider cannot write OUTER APPLY, which Entity Framework uses when an Include
    /// loads two collections under a collection (e.g. "States.StateItems" with
    /// "States.EquipmentEvents"). Each such apply whose right side is a union of filters
    /// correlated to the left side by one equality of columns is rewritten here into the
    /// equivalent LEFT OUTER JOIN of the uncorrelated union on that equality. Other trees pass
    /// unchanged.
    /// </summary>
    internal sealed class ApplyToJoinInterceptor : IDbCommandTreeInterceptor
    {
        public void TreeCreated(DbCommandTreeInterceptionContext interceptionContext)
        {
            var tree = interceptionContext.Result as DbQueryCommandTree;
            // Only store-space query trees are rewritten; other command trees and conceptual-space
            // queries pass as they come.
            if (tree == null || tree.DataSpace != DataSpace.SSpace)
            {
                return;
            }
            var query = tree.Query.Accept(new ApplyToJoinRewriter());
            // DefaultExpressionVisitor returns the same instance when nothing changed, so a new
            // tree, validated through the true argument, is built only after a rewrite.
            if (!ReferenceEquals(query, tree.Query))
            {
                interceptionContext.Result = new DbQueryCommandTree(tree.MetadataWorkspace, tree.DataSpace, query, true, tree.UseDatabaseNullSemantics);
            }
        }

        private sealed class ApplyToJoinRewriter : DefaultExpressionVisitor
        {
            /// <summary>
            /// Name of the column that a rewritten projection adds to carry the inner key up to the
            /// join condition.
            /// </summary>
            private const string CorrelationColumn = "ApplyCorrelation";

            public override DbExpression Visit(DbApplyExpression expression)
            {
                // Inner applies first, so an outer one sees already rewritten inputs.
                var visited = base.Visit(expression);
                var apply = visited as DbApplyExpression;
                if (apply == null)
                {
                    return visited;
                }
                // The apply's input variable is the outer row that the right side may refer to.
                var correlation = new Correlation(apply.Input.Variable);
                Func<DbExpression, DbExpression> key;
                var right = Decorrelate(apply.Apply.Expression, correlation, out key);
                if (right == null)
                {
                    return apply;
                }
                // Binding the decorrelated side under the apply's own variable name keeps the
                // joined row's properties named as the apply's were, so expressions above still
                // find them; a non-null result means Decorrelate has set OuterKey.
                var rightBinding = right.BindAs(apply.Apply.VariableName);
                var condition = correlation.OuterKey.Equal(key(rightBinding.Variable));
                // OUTER APPLY keeps outer rows without matches, so it becomes a left outer join,
                // while CROSS APPLY becomes an inner join; e.g. a correlated s.Id = i.StateId
                // yields the condition s.Id = <right>.StateId, or s.Id = <right>.ApplyCorrelation
                // when the side was projected.
                return apply.ExpressionKind == DbExpressionKind.OuterApply
                    ? (DbExpression)apply.Input.LeftOuterJoin(rightBinding, condition)
                    : apply.Input.InnerJoin(rightBinding, condition);
            }

            /// <summary>
            /// Returns the input without its correlated equality, and in key how to read, from an
            /// element of the result, the inner column that the equality compared; null when the
            /// input has another shape. Projections pass the column on as CorrelationColumn.
            /// </summary>
            private static DbExpression Decorrelate(DbExpression input, Correlation correlation, out Func<DbExpression, DbExpression> key)
            {
                key = null;
                switch (input.ExpressionKind)
                {
                    // Both branches must decorrelate, and the right one is tried only after the
                    // left succeeds; the key is taken from the left branch, so it reads the
                    // union's rows the way it reads that branch's rows.
                    case DbExpressionKind.UnionAll:
                    {
                        var union = (DbUnionAllExpression)input;
                        Func<DbExpression, DbExpression> leftKey = null, rightKey = null;
                        var left = Decorrelate(union.Left, correlation, out leftKey);
                        var right = left == null ? null : Decorrelate(union.Right, correlation, out rightKey);
                        if (right == null)
                        {
                            return null;
                        }
                        key = leftKey;
                        return left.UnionAll(right);
                    }
                    case DbExpressionKind.Project:
                    {
                        var project = (DbProjectExpression)input;
                        var row = project.Projection as DbNewInstanceExpression;
                        Func<DbExpression, DbExpression> inputKey = null;
                        // Only a row constructor that does not itself mention the outer row can be
                        // rewritten.
                        var newInput = row == null || !(row.ResultType.EdmType is RowType) || References(row, correlation.Outer)
                            ? null
                            : Decorrelate(project.Input.Expression, correlation, out inputKey);
                        if (newInput == null)
                        {
                            return null;
                        }
                        var binding = newInput.BindAs(project.Input.VariableName);
                        // The decorrelated input may have another row type, so the projection's
                        // references to the old variable are redirected to the new binding of the
                        // same name.
                        row = (DbNewInstanceExpression)row.Accept(new VariableReplacer(project.Input.Variable, binding.Variable));
                        var columns = ((RowType)row.ResultType.EdmType).Properties
                            .Select((p, i) => new KeyValuePair<string, DbExpression>(p.Name, row.Arguments[i]))
                            .ToList();
                        // The inner key, read from the new input, is appended as one more column
                        // so it survives the projection; rows leaving it carry the key under
                        // CorrelationColumn.
                        columns.Add(new KeyValuePair<string, DbExpression>(CorrelationColumn, inputKey(binding.Variable)));
                        key = v => v.Property(CorrelationColumn);
                        return binding.Project(DbExpressionBuilder.NewRow(columns));
                    }
                    case DbExpressionKind.LeftOuterJoin:
                    case DbExpressionKind.InnerJoin:
                    {
                        // The correlated side is the left one; the right one must not refer to
                        // the outer row.
                        var join = (DbJoinExpression)input;
                        Func<DbExpression, DbExpression> leftKey = null;
                        // Only the left input may be correlated; a right input or join condition
                        // that mentions the outer row leaves the whole apply unchanged.
                        var newLeft = References(join.Right.Expression, correlation.Outer)
                            || References(join.JoinCondition, correlation.Outer)
                            ? null
                            : Decorrelate(join.Left.Expression, correlation, out leftKey);
                        if (newLeft == null)
                        {
                            return null;
                        }
                        var binding = newLeft.BindAs(join.Left.VariableName);
                        var condition = join.JoinCondition.Accept(new VariableReplacer(join.Left.Variable, binding.Variable));
                        var name = join.Left.VariableName;
                        // Join rows hold each input under its variable name, so the key first
                        // selects the left input and then applies the left key.
                        key = v => leftKey(v.Property(name));
                        return input.ExpressionKind == DbExpressionKind.LeftOuterJoin
                            ? binding.LeftOuterJoin(join.Right, condition)
                            : binding.InnerJoin(join.Right, condition);
                    }
                    case DbExpressionKind.Filter:
                    {
                        var filter = (DbFilterExpression)input;
                        DbExpression innerKey = null;
                        DbExpression outerKey = null;
                        var others = new List<DbExpression>();
                        // The first equality between an outer column and an expression free of the
                        // outer row becomes the correlation; e.g. for s.Id = i.StateId AND i.Kind
                        // = 1 with s outer, outerKey is s.Id, innerKey is i.StateId and others
                        // holds i.Kind = 1. Any later term that mentions the outer row, a second
                        // such equality included, stops the rewrite.
                        foreach (var term in Conjuncts(filter.Predicate))
                        {
                            var comparison = term as DbComparisonExpression;
                            if (innerKey == null && comparison != null && comparison.ExpressionKind == DbExpressionKind.Equals)
                            {
                                if (IsOuterColumn(comparison.Left, correlation.Outer) && !References(comparison.Right, correlation.Outer))
                                {
                                    outerKey = comparison.Left;
                                    innerKey = comparison.Right;
                                    continue;
                                }
                                if (IsOuterColumn(comparison.Right, correlation.Outer) && !References(comparison.Left, correlation.Outer))
                                {
                                    outerKey = comparison.Right;
                                    innerKey = comparison.Left;
                                    continue;
                                }
                            }
                            if (References(term, correlation.Outer))
                            {
                                return null;
                            }
                            others.Add(term);
                        }
                        if (innerKey == null)
                        {
                            // An uncorrelated filter over a correlated input.
                            Func<DbExpression, DbExpression> inputKey = null;
                            // With no correlated equality the filter is kept, rebound to the
                            // decorrelated input, and the input's key passes through unchanged.
                            var newInput = Decorrelate(filter.Input.Expression, correlation, out inputKey);
                            if (newInput == null)
                            {
                                return null;
                            }
                            var inputBinding = newInput.BindAs(filter.Input.VariableName);
                            key = inputKey;
                            return inputBinding.Filter(filter.Predicate.Accept(new VariableReplacer(filter.Input.Variable, inputBinding.Variable)));
                        }
                        // The filtered input must be free of the outer row, and each filter in one
                        // apply must compare the same outer column as the first one found.
                        if (References(filter.Input.Expression, correlation.Outer)
                            || (correlation.OuterKey != null && !SameColumn(correlation.OuterKey, outerKey)))
                        {
                            return null;
                        }
                        correlation.OuterKey = outerKey;
                        // A filter has the type of its input, so the key reads the same column
                        // from either.
                        var variable = filter.Input.Variable;
                        key = v => innerKey.Accept(new VariableReplacer(variable, v));
                        // With no other terms the filter disappears and its input is returned;
                        // otherwise the remaining terms are joined with AND over the original
                        // binding.
                        return others.Count == 0
                            ? filter.Input.Expression
                            : filter.Input.Filter(others.Aggregate((a, b) => a.And(b)));
                    }
                    // Any other expression kind, such as a scan reached without passing a
                    // correlated filter, leaves the apply unchanged.
                    default:
                        return null;
                }
            }

            /// <summary>
            /// Flattens nested ANDs in left-to-right order; a predicate that is not an AND yields
            /// itself alone.
            /// </summary>
            private static IEnumerable<DbExpression> Conjuncts(DbExpression predicate)
            {
                var and = predicate as DbAndExpression;
                return and == null ? new[] { predicate } : Conjuncts(and.Left).Concat(Conjuncts(and.Right));
            }

            /// <summary>
            /// Strips property accesses down to the root, so s.Id and s.State.Id both count as
            /// outer columns when s is the outer variable, and so does s itself.
            /// </summary>
            private static bool IsOuterColumn(DbExpression expression, DbVariableReferenceExpression outer)
            {
                while (expression is DbPropertyExpression)
                {
                    expression = ((DbPropertyExpression)expression).Instance;
                }
                var variable = expression as DbVariableReferenceExpression;
                return variable != null && variable.VariableName == outer.VariableName;
            }

            /// <summary>
            /// Compares two property chains name by name, down to variables of the same name: s.Id
            /// matches s.Id but not s.Code or t.Id.
            /// </summary>
            private static bool SameColumn(DbExpression a, DbExpression b)
            {
                var pa = a as DbPropertyExpression;
                var pb = b as DbPropertyExpression;
                if (pa == null || pb == null)
                {
                    return a is DbVariableReferenceExpression && b is DbVariableReferenceExpression
                        && ((DbVariableReferenceExpression)a).VariableName == ((DbVariableReferenceExpression)b).VariableName;
                }
                return pa.Property.Name == pb.Property.Name && SameColumn(pa.Instance, pb.Instance);
            }

            /// <summary>
            /// Matches by variable name, so a different binding that shares the name also counts as
            /// a reference.
            /// </summary>
            private static bool References(DbExpression expression, DbVariableReferenceExpression variable)
            {
                var finder = new VariableFinder(variable.VariableName);
                expression.Accept(finder);
                return finder.Found;
            }
        }

        /// <summary>
        /// One instance per apply, shared by all branches of its right side.
        /// </summary>
        private sealed class Correlation
        {
            public Correlation(DbVariableReferenceExpression outer)
            {
                Outer = outer;
            }

            public DbVariableReferenceExpression Outer { get; private set; }

            /// <summary>
            /// The outer column that every correlated equality compares, once one is found.
            /// </summary>
            public DbExpression OuterKey { get; set; }
        }

        /// <summary>
        /// Walks the whole expression; Found stays true once any reference with the name has been
        /// seen.
        /// </summary>
        private sealed class VariableFinder : BasicExpressionVisitor
        {
            private readonly string _Name;

            public VariableFinder(string name)
            {
                _Name = name;
            }

            public bool Found { get; private set; }

            public override void Visit(DbVariableReferenceExpression expression)
            {
                Found |= expression.VariableName == _Name;
            }
        }

        /// <summary>
        /// Substitutes by variable name; DefaultExpressionVisitor rebuilds the nodes above a
        /// replaced reference and keeps unchanged subtrees.
        /// </summary>
        private sealed class VariableReplacer : DefaultExpressionVisitor
        {
            private readonly DbVariableReferenceExpression _From;
            private readonly DbExpression _To;

            public VariableReplacer(DbVariableReferenceExpression from, DbExpression to)
            {
                _From = from;
                _To = to;
            }

            public override DbExpression Visit(DbVariableReferenceExpression expression)
            {
                return expression.VariableName == _From.VariableName ? _To : expression;
            }
        }
    }
}
