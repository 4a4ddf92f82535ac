/*
 * Fluent join builder: each configuring method returns the same interface, so calls chain, and
 * Build comes from the non-generic base.
 */
using System;
using System.Linq.Expressions;

namespace Core.Business.Services
{
    public interface IJoinHelper
    {
        void Build();
    }

    public interface IJoinHelper<T, TE> : IJoinHelper
    {
        /// <summary>
        /// These three choose among the join kinds that JoinType names.
        /// </summary>
        IJoinHelper<T, TE> Inner();
        IJoinHelper<T, TE> Left();
        IJoinHelper<T, TE> Right();

        /// <summary>
        /// KeyE takes a member of T; the Key overloads take a raw string, a member of TE, or a
        /// member of any other type TT.
        /// </summary>
        IJoinHelper<T, TE> KeyE(Expression<Func<T, object>> keyE);
        IJoinHelper<T, TE> Key(string keyJoin);
        IJoinHelper<T, TE> Key(Expression<Func<TE, object>> keyJoin);
        IJoinHelper<T, TE> Key<TT>(Expression<Func<TT, object>> keyJoin);
        /// <summary>
        /// Get takes a member of T with an alias given as a string, as a TE member, or omitted;
        /// canSearch defaults to false.
        /// </summary>
        IJoinHelper<T, TE> Get(Expression<Func<T, object>> ex, string alias, bool canSearch = false);
        IJoinHelper<T, TE> Get(Expression<Func<T, object>> ex, Expression<Func<TE, object>> alias, bool canSearch = false);
        IJoinHelper<T, TE> Get(Expression<Func<T, object>> ex, bool canSearch = false);
        IJoinHelper<T, TE> Gets(params Expression<Func<T, object>>[] exs);
        IJoinHelper<T, TE> On(string on);
        /// <summary>
        /// TValue ties the member's type to the compared value, so a mismatched value fails at
        /// compile time.
        /// </summary>
        IJoinHelper<T, TE> OnEqual<TValue>(Expression<Func<T, TValue>> ex, TValue value);
    }
}
