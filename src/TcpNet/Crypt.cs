/*
 * XOR stream ciphers for socket packets. Crypt1 XORs the first len bytes with a repeating key;
 * decrypting repeats the same XOR. Crypt2 then adds len's low byte to every key byte after each
 * call, so both ends must handle the same lengths in the same order to stay in step.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using System.Net.Sockets;
namespace TcpNet
{
	/** 設定解密陣列 */
	public class Crypt1 : ICrypt
	{
		protected MemoryStream _key;
	
		public Crypt1() { _key = new MemoryStream(); }
	
		public virtual void setKey(MemoryStream buffer, uint offset, uint size)
		{
			_key.Seek(0, SeekOrigin.Begin);
			// Writes the new key over the old one from the start.
			_key.Write(buffer.ToArray(), (int)offset, (int)size);
		}
		
		public virtual void setKey(byte[] buffer, uint offset, uint size)
		{
			_key.Seek(0, SeekOrigin.Begin);
			_key.Write(buffer, (int)offset, (int)size);
		}
		
		public virtual void encrypt(MemoryStream data, uint len)
		{
			int keysize = (int)_key.Length;
			// With no key set, the data passes through unchanged.
			if(keysize == 0)
			{
				return;
			}
		
			int  pos = 0;
			byte[] buff = data.ToArray();
			byte[] key = _key.ToArray();

            for (int i = 0; i < len; i++)
            {
                // The key repeats: with key {0x10, 0x20} and len 3, the bytes are XORed with 0x10,
                // 0x20, 0x10.
                buff[i] = (byte)(buff[i] ^ key[pos++]);

                if (pos >= keysize)
                {
                    pos = 0;
                }
            }
				
			data.Seek(0, SeekOrigin.Begin);
			data.Write(buff, 0, (int)len);
		}
		
		public virtual void encrypt(byte[] bData, uint len)
		{
			int keysize = (int)_key.Length;
			if(keysize == 0)
			{
				return;
			}
			
			int  pos = 0;
			byte[] key = _key.ToArray();
			
			for(int i = 0; i < len; i++)
			{
				bData[i]= (byte)(bData[i] ^ key[pos++]);
				
				if(pos >= keysize)
				{
					pos = 0;
				}
			}
		}
	
		public virtual void decrypt(MemoryStream data, uint len)
		{
			// XOR undoes itself, so decrypting is the same operation as encrypting.
			encrypt(data, len);
		}
		
		public virtual void decrypt(byte[] bData, uint len)
		{
			encrypt(bData, len);
		}
	}

	/** 每次收發一次封包會將FSeq+len */
	public class Crypt2 : Crypt1
	{
		public Crypt2(){}

		public override void encrypt(MemoryStream data, uint len)
		{
			base.encrypt(data, len);
			advanceKey(len);
		}

		public override void decrypt(MemoryStream data, uint len)
		{
			base.decrypt(data, len);
			advanceKey(len);
		}

        public override void encrypt(byte[] bData, uint len)
        {
            base.encrypt(bData, len);
            advanceKey(len);
        }

        private void advanceKey(uint len)
		{
			int size = (int)_key.Length;
			byte[] key = _key.ToArray();
			
			for (int i = 0; i < size; ++i)
			{
				// Byte addition wraps: len 300 adds 44, turning 0xF0 into 0x1C.
				key[i] += (byte)(len & 0xFF);
			}
			_key.Seek(0, SeekOrigin.Begin);
			_key.Write(key, 0, size);
		}
	}
}
