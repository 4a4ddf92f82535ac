using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Core.Utility
{
    /// <summary>
    /// A source of rows of T: Prepair readies it, GetEntities reads the rows and GetTotal counts every row that
    /// matches (not only the ones read).
    /// </summary>
    public abstract class DataSource<T>
    {
        /// <summary>
        /// The count GetTotal gave on the last PrepairAndGet.
        /// </summary>
        public int Total { get; private set; }

        /// <summary>
        /// Readies the source before reading; a source with nothing to ready leaves this as it is.
        /// </summary>
        public virtual void Prepair()
        {
        }

        /// <summary>
        /// Run by PrepairAndGet on the rows just read, before they are given back (e.g. to fill in what the query
        /// could not join).
        /// </summary>
        [JsonIgnore]
        public Action<List<T>> AfterLoadAction { get; set; }

        /// <summary>
        /// Run by PrepairAndGet on the rows just read, after AfterLoadAction; a source sets it while it is being
        /// prepared.
        /// </summary>
        [JsonIgnore]
        public Action<List<T>> ActionList { get; set; }

        /// <summary>
        /// Raised by PrepairAndGet on the rows just read, before AfterLoadAction.
        /// </summary>
        public event Action<List<T>> AfterGetEntities;

        protected abstract List<T> GetEntities();

        protected abstract int GetTotal();

        /// <summary>
        /// Runs Prepair, then GetEntities (and on its rows AfterLoadAction and ActionList, where set) and GetTotal;
        /// gives the rows and keeps the count in Total.
        /// </summary>
        public List<T> PrepairAndGet()
        {
            Prepair();
            var entities = GetEntities();
            AfterGetEntities?.Invoke(entities);
            AfterLoadAction?.Invoke(entities);
            ActionList?.Invoke(entities);
            Total = GetTotal();
            return entities;
        }

        /// <summary>
        /// A source read one page at a time: Start rows are skipped, at most Length are read, sorted by FieldOrder in
        /// the direction Dir (ASC or DESC), filtered by KeySearch.
        /// </summary>
        public abstract class Module : DataSource<T>
        {
            /// <summary>
            /// How many rows to skip.
            /// </summary>
            public int Start { get; set; }

            /// <summary>
            /// How many rows to read at most; by default every row.
            /// </summary>
            public int Length { get; set; } = int.MaxValue;

            /// <summary>
            /// The column to sort by.
            /// </summary>
            public string FieldOrder { get; set; }

            /// <summary>
            /// ASC or DESC.
            /// </summary>
            public string Dir { get; set; }

            /// <summary>
            /// The text searched for.
            /// </summary>
            public string KeySearch { get; set; }

            /// <summary>
            /// The totals row of the source; a source that sums nothing has none and gives null.
            /// </summary>
            public virtual T GetSummary()
            {
                return default(T);
            }
        }
    }
}
