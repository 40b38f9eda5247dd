using System;
using System.Collections;
using System.Collections.Generic;

namespace Renlalor.LinqLite
{
	/// <summary>
	/// Walks positions 0 to count-1 through the list's indexer, so a sorted view is followed; taken
	/// from the Recycler by GetEnumerator and given back by Dispose.
	/// </summary>
	public class ListEnum : IEnumerator, IDisposable
	{
		public int index;
		public IList list;
		public int count;

		public object Current { get { return list[index]; } }

		public bool MoveNext()
		{
			return ++index < count;
		}

		public void Reset()
		{
			index = -1;
		}

		public void Dispose()
		{
			list = null;
			Recycler.Dispose(this);
		}
	}

	public class ListEnum<T> : ListEnum, IEnumerator<T>
	{
		public new T Current { get { return (T)list[index]; } }
	}
}
