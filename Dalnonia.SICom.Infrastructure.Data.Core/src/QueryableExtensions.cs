using System;
using System.Data.Entity.Core.Objects;
using System.Linq;
using System.Linq.Expressions;

namespace Dalnonia.SICom.Infrastructure.Data.Core
{
    /// <summary>
    /// Eager loading on any query: a query of the store context loads the given navigation path
    /// with its results; any other query is returned as it is.
    /// </summary>
    public static class QueryableExtensions
    {
        /// <summary>
        /// Loads the navigation path (e.g. "Translations.Language") with the results.
        /// </summary>
        public static IQueryable<T> Include<T>(this IQueryable<T> source, string path)
        {
            var objectQuery = source as ObjectQuery<T>;
            return objectQuery != null ? objectQuery.Include(path) : source;
        }

        /// <summary>
        /// Loads the navigation path given as a member chain (x => x.A or x => x.A.B) with the results.
        /// </summary>
        public static IQueryable<T> Include<T>(this IQueryable<T> source, Expression<Func<T, object>> path)
        {
            if (path == null)
            {
                throw new ArgumentNullException("path");
            }
            return source.Include(PathOf(path.Body));
        }

        private static string PathOf(Expression expression)
        {
            // Value-type members arrive boxed.
            while (expression.NodeType == ExpressionType.Convert || expression.NodeType == ExpressionType.ConvertChecked)
            {
                expression = ((UnaryExpression)expression).Operand;
            }
            var member = expression as MemberExpression;
            if (member == null)
            {
                if (expression is ParameterExpression)
                {
                    return null;
                }
                throw new ArgumentException("The include path must be a chain of navigation properties.", "path");
            }
            string parent = PathOf(member.Expression);
            return parent == null ? member.Member.Name : parent + "." + member.Member.Name;
        }
    }
}
