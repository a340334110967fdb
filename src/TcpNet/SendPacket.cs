/*
 * Serialises a marshalable structure into an outgoing message made of a 2-byte length, a 2-byte
 * command id, the structure's bytes and optional extra bytes. The length counts everything after
 * itself, which matches AbstractSocket.Write: it reads that length and queues the bytes that
 * follow it.
 */
using System;
using UnityEngine;
using System.Runtime.InteropServices;

namespace TcpNet
{
    /// <summary>
    /// 結構-拆解封包(協定資料結構、協定號、資料)
    /// </summary>
    public class SendPacket
    {
        /// <summary>
        /// 封包結構
        /// </summary>
        /// <param name="usCmdType">協定號</param>
        /// <param name="StructObj">協定</param>
        public SendPacket(ushort usCmdType, object StructObj)
        {
            // The structure goes at offset 4, after the length and command slots, e.g. a 75-byte
            // structure gives a 79-byte array with a length field of 77.
            StructureToByteArray(StructObj, 0, out m_byteData, 4);

            //封包資料(StructObj)-加協定號
            BitConverter.GetBytes((ushort)usCmdType).CopyTo(m_byteData, 2);

            //加入封包長度(前2個bytes)
            if (m_byteData.Length >= 2)
                BitConverter.GetBytes((ushort)(m_byteData.Length - 2)).CopyTo(m_byteData, 0);
            else
                UnityEngine.Debug.LogError("SendPacket(" + StructObj.ToString() + "), but data length <= 0 !");
        }

        /// <summary>
        /// 封包結構
        /// </summary>
        /// <param name="cmdType">協定號</param>
        /// <param name="StructObj">協定</param>
        /// <param name="bytesAddData">外加封包</param>
        public SendPacket(ushort cmdType, object StructObj, byte[] bytesAddData)
        {
            // The extra bytes fill the last slots after the structure; with a 75-byte structure
            // and 10 extra bytes the array holds 89 bytes and the length field says 87.
            StructureToByteArray(StructObj, bytesAddData.Length, out m_byteData, 4);

            //封包資料(StructObj)-加協定號
            BitConverter.GetBytes((ushort)cmdType).CopyTo(m_byteData, 2);

            //封包資料(StructObj)-加外加封包
            bytesAddData.CopyTo(m_byteData, m_byteData.Length - bytesAddData.Length);

            //加入封包長度(前2個bytes)
            if (m_byteData.Length >= 2)
                BitConverter.GetBytes((ushort)(m_byteData.Length - 2)).CopyTo(m_byteData, 0);
            else
                UnityEngine.Debug.LogError("SendPacket(" + StructObj.ToString() + ", " + BitConverter.ToString(bytesAddData) + "), but data length <= 0 !");
        }

        /// <summary>
        /// 封包資料
        /// </summary>
        public byte[] GetBytes()
        {
            return m_byteData;
        }

        //--------------------------------------
        // private: data
        //二進位資料
        private byte[] m_byteData;

        #region StructureToByteArray(協定結構, 外加封包的長度, 封包資料, bytes開始位置)
        /// <summary>
        /// byteData is allocated before marshalling, so if marshalling throws, the error is logged
        /// and the caller gets an array of the right size left zero-filled.
        /// </summary>
        protected void StructureToByteArray(object obj, int nAddSize, out byte[] byteData, int nStartIndex)
        {
            //結構大小(假設 75 bytes)
            int iStructSize = Marshal.SizeOf(obj);

            //bytes的陣列大小
            int iByteDataSize = nStartIndex + iStructSize + nAddSize;
            byteData = new byte[iByteDataSize];

            try
            {
                IntPtr buffer = Marshal.AllocHGlobal(iStructSize);
                Marshal.StructureToPtr(obj, buffer, true);  //封包資料(搬到記憶體)
                Marshal.Copy(buffer, byteData, nStartIndex, iStructSize);   //指标复制到buffer,拷贝的数量)
                Marshal.FreeHGlobal(buffer);//释放堆栈
            }
            catch (Exception ex)
            {
                UnityEngine.Debug.LogError("StructureToByteArray() Exception:" + ex.Message);
            }
        }
        #endregion
    }
}
