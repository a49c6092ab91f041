/*
 * Compares and hashes objects by a list of projected values, in the order given. Equality requires
 * all projections to match, ordering is decided by the first projection that differs, and the hash
 * combines every projection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DRALAVO.Mims.Office.Configuration
{
	public class ValueComparer<T> : IComparer<T>, IEqualityComparer<T>
	{
		public ValueComparer(params Func<T, object>[] props)
		{
			Properties = new System.Collections.ObjectModel.ReadOnlyCollection<Func<T, object>>(props);
		}

		public System.Collections.ObjectModel.ReadOnlyCollection<Func<T, object>> Properties
		{
			get; private set;
		}

		public bool Equals(T x, T y)
		{
			if (ReferenceEquals(x, y))
				return true;

			if (x == null || y == null)
				return false;

			// With no projections, any two non-null objects are equal.
			return Properties.All(f => Object.Equals(f(x), f(y)));
		}

		public int GetHashCode(T obj)
		{
			// All nulls share one fixed hash, consistent with Equals treating two nulls as equal.
			if (obj == null)
				return -42;

			const int start = 17;
			const int multiplier = 23;

			int hash = start;
			// Example: one projection returning null gives 17 * 23 - 1 = 390. Overflow wraps
			// instead of throwing in the default unchecked context.
			foreach (Func<T, object> f in Properties)
			{
				var o = f(obj);
				if (o == null)
					hash = (hash * multiplier) - 1;
				else
					hash = (hash * multiplier) + o.GetHashCode();
			}

			return hash;
		}
		
		public int Compare(T x, T y)
		{
			int retval;
			foreach (Func<T, object> f in Properties)
			{
				// The invariant comparer sorts null before any value and throws ArgumentException
				// when neither value implements IComparable; equal results move on to the next
				// projection.
				retval = Comparer.DefaultInvariant.Compare(f(x), f(y));
				if (retval != 0)
					return retval;
			}
			return 0;
		}
	}
}
