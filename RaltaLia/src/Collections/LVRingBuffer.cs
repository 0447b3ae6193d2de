using System;

namespace RaltaLia.Collections
{
	/// <summary>
	/// Fixed capacity FIFO of copies (ICloneable.Clone) of the written items; writing to a full
	/// buffer drops the oldest item.
	/// </summary>
	public class LVRingBuffer
	{
		private readonly Array mItems;
		private int mRead;

		public LVRingBuffer(Type itemType, int capacity)
		{
			mItems = Array.CreateInstance(itemType, capacity);
		}

		/// <summary>Number of items held.</summary>
		public int Size { get; private set; }

		public bool IsEmpty()
		{
			return Size == 0;
		}

		public bool IsFull()
		{
			return Size == mItems.Length;
		}

		public void Write(ICloneable item)
		{
			if (IsFull()) Read();
			mItems.SetValue(item.Clone(), (mRead + Size) % mItems.Length);
			Size++;
		}

		/// <summary>Takes out the oldest item, null when empty.</summary>
		public object Read()
		{
			if (IsEmpty()) return null;
			object item = mItems.GetValue(mRead);
			mItems.SetValue(null, mRead);
			mRead = (mRead + 1) % mItems.Length;
			Size--;
			return item;
		}
	}
}
