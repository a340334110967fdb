/*
 * Keeps a first-in, first-out queue of byte arrays; callers peek with getTop or getLen and remove
 * with getPop, so reading an entry and discarding it are separate steps. put always reports 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TcpNet
{
	public class FlashPacketBuffer
	{
		private Queue<byte[]> _query = new Queue<byte[]>();
		
		public FlashPacketBuffer()
		{
			
		}
		
		~FlashPacketBuffer()
		{
			clear();
		}
		
		public int put(byte[] buffer)
		{
			_query.Enqueue(buffer);
			return 1;
		}

		public byte[] getTop(out int size)
		{
			if(!isEmpty())
			{
				byte[] temp = _query.Peek();
				size = (temp != null) ? temp.Length : 0;
				return temp;
			}
			
			size = 0;
			return null;
		}

		/// <summary>
		/// Length of the front entry without removing it, or 0 when the queue is empty.
		/// </summary>
		public int getLen()
		{
			if(!isEmpty())
			{
				byte[] temp = _query.Peek();
				if(temp != null)
				return temp.Length;
			}
			return 0;
		}
		
		public void getPop()
		{
			if(!isEmpty())
			{
				_query.Dequeue();
			}
		}

		public bool isEmpty()
		{
			if(_query.Count <= 0) return true;
			return false;
		}
		
		public void clear()
		{
			_query.Clear();
		}
	}
}
