/*
 * Implements the abstract socket on a System.Net.Sockets TCP socket that is polled without
 * blocking. _Connect resolves the host to candidate addresses and tries each in turn with an
 * asynchronous connect that the calling thread waits on for up to five seconds, while
 * connectCallback reports the outcome through shared fields and a ManualResetEvent. Once
 * connected, Run is called repeatedly: it polls for write, error and read readiness, drives the
 * base class's HandleWrite and HandleRead, and on any failure asks the reconnect data on cs_main
 * to enable reconnection. Close drains and shuts down the socket and resets all buffered state.
 */
using System;
using System.IO;
using UnityEngine;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace TcpNet
{
	/** FlashSocket，使用ｃ＃實作之socket函示庫 */
	public class FlashSocket : AbstractSocket
	{
		private Socket _socket = null;
		
		public FlashSocket(INetEvent callback): base(callback)
		{
		}
	
        /// <summary>
        /// Written by connectCallback on the callback's thread and read by _Connect after the wait
        /// returns.
        /// </summary>
        private bool is_connection_successful = false;
        private System.Exception socket_exception;
        private ManualResetEvent TimeoutObject = new ManualResetEvent(false);
        /// <summary>
        /// Identifies the attempt currently awaited; callbacks for any other socket return without
        /// touching the shared fields or the event.
        /// </summary>
        private Socket _pending_socket = null;

        protected override bool _Connect(string host, int port)
        {
            state = CONNECTING;
            // A second connect while a socket is held, or an empty host, fails at once.
            if (_socket != null || host == string.Empty)
            {
                state = FAIL;
                return false;
            }
            IPAddress ipaddress;

            IPAddress[] addressList;
            if (IPAddress.TryParse(host, out ipaddress))
            {
                if(ipaddress.AddressFamily == AddressFamily.InterNetwork)
                {
                    addressList = new IPAddress[2];
                    addressList[0] = ipaddress;
                    addressList[1] = IPAddress.Parse("64:ff9b::" + ipaddress);
                }
                else
                {
                    addressList = new IPAddress[1];
                    addressList[0] = ipaddress;
                }
            }
            else
            {
                try
                {
                    addressList = Dns.GetHostAddresses(host);
                }
                catch (Exception e)
                {
                    Debug.LogWarning(e);
                    state = FAIL;
                    return false;
                }
            }

            //      這部分是在處理dns解析相關的socket連線問題
            for (int i = 0; i < addressList.Length ; i++)
			{
				IPEndPoint IP = new IPEndPoint(addressList[i], port);

                if (GameConfig.DEBUG)
                {
                    Debug.Log("[Socket Log]: Socket.Connect(" + host + "[" + IP.ToString() + "])");
                }

                try
                {
                    Socket s = new Socket(IP.AddressFamily, SocketType.Stream, ProtocolType.Tcp);

                    if (null == s)
                    {
                        if (_eventHandler != null)
                            _eventHandler.onError("[Socket Error]: 無法開啟socket錯誤");
                        continue; //for
                    }

                    // The event is reset before BeginConnect so a signal from an earlier attempt
                    // cannot end this wait; the WaitOne below blocks the calling thread for up to
                    // 5000 ms.
                    TimeoutObject.Reset();
                    socket_exception = null;
                    _pending_socket = s;
                    //            嘗試對指定的主機建立異步連接。
                    s.BeginConnect(IP, connectCallback, s);
                    //超時處理
                    if (TimeoutObject.WaitOne(5000, false))
                    {
                        // A signal means the callback ran, and the flag tells whether EndConnect
                        // succeeded.
                        if (is_connection_successful)
                        {
                            _socket = s;
                            if (_eventHandler != null)
                                _eventHandler.onConnected();
                            state = SUCCESS;
                            return true;

                        }
                        else
                        {
                            // A failed attempt logs the callback's exception and falls through to
                            // the next address; state stays FAIL unless a later address succeeds.
                            state = FAIL;
                            Debug.LogError(socket_exception);

                        }
                    }
                    else
                    {
                        // On timeout the socket is closed; if closing throws, the remaining
                        // addresses are skipped.
                        state = FAIL;
                        try
                        {
                            s.Close();
                        }
                        catch (Exception e)
                        {
                            Debug.LogWarning(e);
                            return false;
                        }
                        if (_eventHandler != null)
                            _eventHandler.onError("[Socket Error]: TimeOut Exception");
                    }
                }
                catch (Exception e)
                {
                    Debug.LogWarning(e);
                }
			}

			return false;
		}

        /// <summary>
        /// EndConnect throws when the connect failed, so the flag and exception are set in try or
        /// catch, and the finally always releases the waiting thread.
        /// </summary>
        private void connectCallback(IAsyncResult asyncresult)
        {
            if (asyncresult.AsyncState != _pending_socket)
                return;
            try
            {
                Socket s = asyncresult.AsyncState as Socket;
                s.EndConnect(asyncresult);
                is_connection_successful = true;

            }
            catch (Exception ex)
            {
                is_connection_successful = false;

                socket_exception = ex;

            }
            finally
            {

                TimeoutObject.Set();
            }
        }
	
		/// <summary>
		/// Returns false when there is no socket, the peer appears closed, a poll reports an error,
		/// or HandleWrite or HandleRead fails; later checks still run after an earlier one fails.
		/// Writes are flushed before reads in each call.
		/// </summary>
		public override bool Run()
		{
			bool return_flag = true;
	        if (_socket == null)
	        {
	            return_flag = false;
	        }

	        if (!IsConnected())
	        {
	            return_flag = false;
	        }

	        if (_socket != null && _socket.Poll(0, SelectMode.SelectWrite))
	        {
	            if (!HandleWrite())
	            {
	                return_flag = false;
	            }
	        }

	        if (_socket != null && _socket.Poll(0, SelectMode.SelectError))
	        {
	            if(_eventHandler!=null)
					_eventHandler.onError("[Socket Error]: Socket Run() Error");
	            return_flag = false;
	        }

	        if (_socket != null && _socket.Poll(0, SelectMode.SelectRead))
	        {
	            if (!HandleRead())
	            {
					return_flag = false;
	            }
	        }
	        // Reconnection is requested with arguments 0, 0, 0 only if it is not already enabled.
	        if (return_flag == false)
	        {
	            if (cs_main.getInstance.getReConnectData.isEnableReConnect == false)
	            {
	                cs_main.getInstance.getReConnectData.EnableReConnect(0, 0, 0);
	            }
	        }
	        return return_flag;
		}
	
		/// <summary>
		/// After Shutdown(Send), bytes still arriving are read into _read_buffer, but the clearing
		/// below discards them along with all queued packets. _stop_send is also reset, so Write
		/// accepts payloads again.
		/// </summary>
		public override void Close()
		{
			if(_socket != null)
			{
				if(IsConnected())
				{
					_socket.Shutdown(SocketShutdown.Send);
					while(_socket.Available > 0)
					{
						SocketError er;
						int len = _socket.Receive(_read_buffer, _read_offset, READ_BUF_SIZE - _read_offset, SocketFlags.None, out er);
						if(len < 0 || len == 0)
						{
							break;
						}
						_read_offset += len;
					}
						
					if(IsConnected())
					{
						_socket.Shutdown(SocketShutdown.Both);
					}
					
				}
				
				_socket.Close();
				_socket = null;
			}
						
			_read_packet.clear();
			_read_offset = 0;
			
			_write_packet.clear();
			_write_offset = 0;
			
			_stop_send = false;
		}
		
		public bool IsConnected()
		{
			if(_socket == null) return false;
			
            // A socket that polls readable with no bytes available has been closed by the peer and
            // counts as disconnected, as does one whose Connected is false.
            return !(_socket.Poll(0, SelectMode.SelectRead) && _socket.Available == 0 || !_socket.Connected);
		}
		
		/// <summary>
		/// While enabled, Write drops new payloads and returns 0.
		/// </summary>
		public void EnableStopSend(bool bEnable)
		{
			_stop_send = bEnable;
		}
		/// <summary>
		/// Only AlreadyInProgress and TryAgain are mapped; every other outcome, success or failure,
		/// leaves error null, so callers judge those by the returned length.
		/// </summary>
		public override int Send(byte[] buf, int offset, int size, out string error)
		{
			SocketError socketError;
	        int sendLen = 0;
			
			sendLen = _socket.Send(buf, offset, size, SocketFlags.None, out socketError);

            if (socketError == SocketError.AlreadyInProgress)
            {
                error = ALREADYINPROGRESS;
            }
            else if (socketError == SocketError.TryAgain)
            {
                error = TRYAGAIN;
            }
            else
            {
                error = null;
            }


            return sendLen;
		}
		
		protected override  int Receive(byte[] buf, int offset, int size, out string error)
		{
			SocketError socketError;
	        int receiveLen = 0;

			receiveLen = _socket.Receive(buf, offset, size, SocketFlags.None , out socketError);

            if (socketError == SocketError.AlreadyInProgress)
            {
                error = ALREADYINPROGRESS;
            }
            else if (socketError == SocketError.TryAgain)
            {
                error = TRYAGAIN;
            }
            else
            {
                error = null;
            }

			return receiveLen;
		}
		
		/// <summary>
		/// True only when the socket holds unread bytes, which gates every read in
		/// collectResponese.
		/// </summary>
		protected override bool Available()
		{
			if(_socket == null) return false;
			if(_socket.Available <= 0) return false;
			
			return true;
		}
	}
}
