/*
 * Keeps a cursor into the list that moves forward or backward with wrap-around, returning the
 * element it lands on. GetFirst resets the cursor to zero, and GetFirst and GetNext set WasLast
 * when it sits on the final element.
 */
using System.Collections.Generic;
namespace UserControls
{
	public class BackAndForthList<T> : List<T> where T: class
	{
		#region Data members

		private int _current;
		private bool _wasLast;

		#endregion //Data members

		#region Properties

		public T Current
		{
			get
			{
				// On an empty list this index is out of range and the indexer throws.
				return this[_current];
			}
		}

		public bool WasLast
		{
			get
			{
				return _wasLast;
			}
		}

		#endregion //Properties

		#region Methods

		public T GetFirst()
		{
			if (Count == 0)
			{
				return null;
			}
			if (Count == 1)
			{
				_wasLast = true;
			}
			else
			{
				_wasLast = false;
			}
			_current = 0;
			return Current;
		}

		public T GetNext()
		{
			_current++;
			if (_current >= Count)
		    {
				_current = 0;
			}
		    // With Count 3, moving from index 1 to 2 gives 2 + 1 == 3, so WasLast becomes true.
		    if (_current + 1 == Count)
		    {
				_wasLast = true;
			}
		    else
		    {
                _wasLast = false;
            }
		    return Current;
		}

		public T GetPrevious()
		{
			_current--;
			if (_current < 0)
            {
				// Stepping back from index 0 wraps to the last element.
				_current = Count -1;
			}
			return Current;
		}

		#endregion //Methods
	}
}
