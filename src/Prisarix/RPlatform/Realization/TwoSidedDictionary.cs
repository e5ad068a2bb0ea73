/*
 * Keeps two dictionaries mirroring the same pairs, so a value can be found from either side; Get
 * is overloaded on the key type.
 */
using System.Collections.Generic;

namespace Prisarix.RPlatform.Realization
{
	internal sealed class TwoSidedDictionary<T1, T2>
	{
		#region [ Public ] Methods

		public void Add(T1 first, T2 second)
		{
			Guard.ThrowIf.Argument.IsNull(first, nameof(first));
			Guard.ThrowIf.Argument.IsNull(second, nameof(second));

			_dictionary1.Add(first, second);
			// Runs after the forward Add, so a second value already present throws here with the
			// forward entry already stored.
			_dictionary2.Add(second, first);
		}

		public T2 Get(T1 key)
		{
			Guard.ThrowIf.Argument.IsNull(key, nameof(key));

			return _dictionary1[key];
		}

		public T1 Get(T2 key)
		{
			Guard.ThrowIf.Argument.IsNull(key, nameof(key));

			return _dictionary2[key];
		}

		#endregion

		#region [ Private ] Fields

		private readonly Dictionary<T1, T2> _dictionary1 = new Dictionary<T1, T2>();
		private readonly Dictionary<T2, T1> _dictionary2 = new Dictionary<T2, T1>();

		#endregion
	}
}
