/*
 * Fetches one HTTP response over a raw TCP socket on a background thread, and adds byte helpers
 * for a binary protocol. Start calls Stop to end any earlier worker, then runs ThreadListener.
 * That method resolves ip, sends a GET for httpsendstr and polls the stream into recvByte until
 * the length checks pass, the response fails, or the link stalls or drops. The two threads share
 * public fields: running and closed end the loop, runstep records progress or the exit cause, and
 * httpretstr receives the response text. recvopfun passes binary packets to handlers stored by
 * AddOpFunction, indexed by safecode1.
 */
using UnityEngine;
using System;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.IO;

/// <summary>
/// Holds one connection's settings and shared state, with one worker thread at a time that each
/// Start replaces.
/// </summary>
[System.Serializable]
public class UnitySocketHttp
{
	public string ip;
	public int port;
	private Thread WorkerThread ;
	/// <summary>
	/// Becomes true only after Connect succeeds. writeBSocket sends nothing while it is false, and
	/// Stop clears it to end the worker loop.
	/// </summary>
	public bool running;
	public NetworkStream theStream;
	public StreamWriter theWriter;
	public BinaryWriter theBWriter;
	public BinaryReader theBReader;
	public int jsconnectok ;
	public byte[] testByte;
	public byte[] testByte2;
	/// <summary>
	/// The worker loop runs only while this is false. The worker sets it true to finish, and Stop
	/// sets it true and then back to false after its wait.
	/// </summary>
	public bool closed ;
	/// <summary>
	/// Progress marker shared with Stop: small values trace the worker's steps, 999 marks a
	/// complete response, values from 9999993 up name the exit cause, and 0 means idle.
	/// </summary>
	public int runstep;
	public int recvoffset ;
	public int sendopsafecode0 ;
	public float begintime  ;
	public float sendkeepconnecttime  ;
	public int duringsec  ;
	public int updatecount  ;
	public float renewtime ;
	public TcpClient client;
	public float useupdatetime;
	public float runthreadlooptime ;
	
	public byte[] sendByte  ;
	/// <summary>
	/// Response bytes, valid from index 0 up to recvoffset.
	/// </summary>
	public byte[] recvByte  ;
	public byte[] recvFlashSocketDataHead  ;
	
	public int opcount  ;
	public uint recvsafecode0  ;
	public uint recvsafecode1  ;
	public int recvop0  ;
	public int recvop1  ;
	public uint recvpacksize  ;
	public uint recvdatasize  ;
	public int writesocketcount  ;
	public int writebsocketcount ;
	public int sendopcount ;
	public float sendoptime ;
	public int nowsendop ;
	
	/// <summary>
	/// Handler table indexed by op id, read by recvopfun.
	/// </summary>
	public UnityScript.Lang.Array opfunction ;
	
	public string savepath ;
	/// <summary>
	/// Set to -1 or -2 by the catch blocks. Then 1 as the finally block starts, rising to 6 once
	/// the socket is closed.
	/// </summary>
	public int httprecvlen ;
	public string httpsendstr ;
	/// <summary>
	/// After a fetch that ends with runstep below 1000, holds the whole received text, headers and
	/// body, decoded as UTF-8.
	/// </summary>
	public string httpretstr ;
	
	
	
	public char[] charrndtable ;
	public char[]  chartable  ;
	
	public UnitySocketHttp()
	{
		ip = "127.0.0.1";
		port = 80;
		closed = true;
		sendopsafecode0 = 20120705;
		opfunction = new UnityScript.Lang.Array();
		
		savepath = "httpret.txt";
		httpsendstr = "test!!";
		httpretstr = "";
		
		charrndtable = new char[80];
		chartable  = new char[40];
	}
	
	public virtual float RandomRange (int beginnumber, int endnumber){
		// Unity's integer Range excludes its upper bound, so the +1 makes endnumber reachable:
		// RandomRange(1, 6) returns 1 to 6, as a float.
		return UnityEngine.Random.Range (beginnumber,(endnumber+1));
	}
	
	public virtual ulong GetNowTime ()
	{
		// Packs local time into the decimal digits YYYYMMDDhhmmssfff by scaling each part. The
		// year is scaled by 10^13, the month by 10^11, the day by 10^9, the hour by 10^7, the
		// minute by 10^5 and the second by 10^3, plus milliseconds. At 09:07:03.250 the low nine
		// digits read 090703250.
		ulong rett = 0;
		ulong randnum = 0;
		
		randnum = 1000000;
		randnum = 10000000 * randnum;
		rett = (ulong)(System.DateTime.Now.Year * (long)randnum);
		
		randnum = 10000;
		randnum = 10000000 * randnum;
		rett = (ulong)((long)rett + System.DateTime.Now.Month * (long)randnum);
		
		randnum = 100;
		randnum = 10000000 * randnum;
		rett = (ulong)((long)rett + System.DateTime.Now.Day * (long)randnum);
		
		randnum = 100000;
		randnum = 100 * randnum;
		rett = (ulong)((long)rett + System.DateTime.Now.Hour * (long)randnum);
		
		randnum = 1000;
		randnum = 100 * randnum;
		rett = (ulong)((long)rett + System.DateTime.Now.Minute * (long)randnum);
		
		randnum = 10;
		randnum = 100 * randnum;
		rett = (ulong)((long)rett + System.DateTime.Now.Second * (long)randnum);
		
		rett = (ulong)((long)rett + System.DateTime.Now.Millisecond);
		
		return rett;
	}
	public virtual void AddOpFunction (int addopid,Boo.Lang.ICallable opfun)
	{
		
		Boo.Lang.ICallable fpt = null;
		// recvopfun later calls the handler in slot addopid with the packet header values, the
		// data and this object, and expects an int back.
		opfunction[addopid] = opfun;
		fpt = null;
		var tmp1 = opfunction[addopid];
		if (!(tmp1 is Boo.Lang.ICallable)) tmp1 = Boo.Lang.Runtime.RuntimeServices.Coerce(tmp1, typeof(Boo.Lang.ICallable));
		fpt = (Boo.Lang.ICallable) tmp1;
	}
	public virtual int recvopfun (uint safecode0,uint safecode1,uint op0,uint op1,uint packsize,uint datasize,byte[] recvbyte)
	{
		// Returns the handler's int result, or -1 when the index is past the table or the slot is
		// empty.
		if (((int)safecode1)<opfunction.length)
		{
			var tmp1 = opfunction[(int)safecode1];
			if (!(tmp1 is Boo.Lang.ICallable)) tmp1 = Boo.Lang.Runtime.RuntimeServices.Coerce(tmp1, typeof(Boo.Lang.ICallable));
			var fpt = (Boo.Lang.ICallable) tmp1;
			if (!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(fpt, null)) {
				return Boo.Lang.Runtime.RuntimeServices.UnboxInt32(fpt.Call(new object[] { safecode0, safecode1, op0, op1, packsize, datasize, recvbyte, this }));
			} else {
				UnityEngine.Debug.Log("no fun:" + safecode1);
				return -1;
			}
		}
		else
		{
			UnityEngine.Debug.Log("out range fun:" + safecode1);
		}
		return -1;
	}
	
	public virtual void Start ()
	{
		UnityEngine.Debug.Log("do stop ");
		// Ends any previous worker and resets shared state before the new thread reads it.
		Stop ();
		UnityEngine.Debug.Log("do stop ok");
		closed = false;
		
		// The worker's 5-second no-data check counts from renewtime, which starts now.
		begintime = gametime.nowgametime;
		sendkeepconnecttime = gametime.nowgametime;
		renewtime = gametime.nowgametime;
		
		UnityEngine.Debug.Log("Start ip:" + ip + ",port:" + port);
		
		runstep = -10;
		sendopsafecode0 = 20120705;
		runstep = 1;
		WorkerThread = new Thread (new ThreadStart(this.ThreadListener));
		runstep = 2;
		
		useupdatetime = 0;
		
		if(useupdatetime>0)
			useupdatetime = gametime.nowgametime;
		
		
		
		runthreadlooptime = 0;
		
		
		// The worker runs ThreadListener, and Start returns at once without waiting for the
		// connection.
		WorkerThread.Start ();
	}
	
	/// <summary>
	/// Waits up to 20 × 50 ms, about one second, for the worker to reach runstep 0. After that it
	/// waits up to one more second for the thread to end (.NET cannot abort a thread). Field resets
	/// come after the wait so the worker does not see them mid-loop.
	/// </summary>
	public virtual void Stop ()
	{
		var ii = 0;
		// Both flags are set first because the worker loop checks them on every pass and exits
		// when either one says stop.
		running = false;
		closed = true;
		if(!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(WorkerThread, null)){
			ii = 0;
			while (ii<20) {
				if(runstep!=0)
				{
					Thread.Sleep (50);
				}
				else break;
				ii ++; 
			}
			if(runstep!=0)
				WorkerThread.Join (1000);
			WorkerThread = null;
		}
		theWriter = null;
		theBWriter = null;
		theBReader = null;
		theStream = null;
		jsconnectok  = 0;
		closed  = false;
		
		runstep  = 0;
		recvoffset  = 0;
		begintime   = 0;
		sendkeepconnecttime  = 0;
		duringsec  = 0;
		updatecount  = 0;
		renewtime  = 0;
		
		if(!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(client, null))
			client.Close ();
		
	}
	
	
	
	
	/// <summary>
	/// Input length should be a multiple of 4. A trailing partial group is dropped, as the output
	/// length is rounded down.
	/// </summary>
	public virtual float[] byteArrayToFloatArray (byte[] inputData)
	{
		var floatArray  = new float[((System.Array) inputData).Length / 4];
		var ii = 0;
		var i = 0;
		
		
		i = 0;
		// With 10 bytes the output has 2 floats: i takes 0 and 4, and at i = 8 the test 11 < 10
		// fails.
		while (i+3<((System.Array) inputData).Length) {
			floatArray[ii] = System.BitConverter.ToSingle (inputData, i);
			ii++ ;
			i += 4; 
		}
		
		return floatArray;
	}
	
	public virtual byte[] FloatArrayTobyteArray (float[] inputData)
	{
		var ii = 0;
		var jj = 0;
		// Each float becomes 4 bytes in BitConverter's machine order, so 3 floats give 12 bytes.
		var outputData   = new byte[((System.Array) inputData).Length*4];
		UnityEngine.Debug.Log ("FloatArrayTobyteArray:" + (((System.Array) inputData).Length*4));
		ii = 0;
		while (ii<((System.Array) inputData).Length) {
			byte[] btmp = System.BitConverter.GetBytes(inputData[ii]);
			jj = 0;
			while (jj<4) {
				outputData[ii*4+jj] = btmp[jj];
				jj ++ ;
			}
			ii ++; 
		}
		return outputData;
	}
	
	//写浮点数
	public virtual void WriteFloat (byte[] databyte,int offset,float datavalue)
	{
		// Stores the value as fixed point with six decimals, truncated, so 1.5 becomes 1500000.
		// The int range limits the magnitude to about 2147.48.
		var intvalue = ((int) (datavalue*1000000));
		WriteInt (databyte,offset,intvalue);
	}
	
	//写整数
	public virtual void WriteInt (byte[] databyte,int offset,int datavalue)
	{
		// Little-endian whatever the platform: 513 is written as 01 02 00 00.
		databyte[0+offset] = ((byte) (datavalue & 0xFF));
		databyte[1+offset] = ((byte) ((datavalue >> 8) & 0xFF));
		databyte[2+offset] = ((byte) ((datavalue >> 16) & 0xFF));
		databyte[3+offset] = ((byte) ((datavalue >> 24) & 0xFF));
	}
	
	public virtual float ReadFloat (byte[] databyte,int offset)
	{
		// Unlike ReadInt and ReadLong, this method, ReadShort and ReadDouble use BitConverter, so
		// they follow the machine's byte order.
		return System.BitConverter.ToSingle (databyte,offset);
	}
	
	//读整数
	public virtual int ReadInt (byte[] databyte,int offset)
	{
		var tmpintvalue = 0;
		var tmpintvalue1 = 0;
		object tmpintvalue2 = null;
		// Assembles four bytes little-endian, the inverse of WriteInt, so 01 02 00 00 reads back
		// as 513. The top byte's 24-bit shift sets the sign, so FF FF FF FF gives -1.
		tmpintvalue1 = ((int) (databyte[0+offset]));
		tmpintvalue += tmpintvalue1;
		tmpintvalue1 = ((int) (databyte[1+offset]));
		tmpintvalue2 = (((int) (tmpintvalue1 << 8)));
		tmpintvalue += ((int) (tmpintvalue2));
		tmpintvalue1 = ((int) (databyte[2+offset]));
		tmpintvalue2 = (((int) (tmpintvalue1 << 16)));
		tmpintvalue += ((int) (tmpintvalue2));
		tmpintvalue1 = ((int) (databyte[3+offset]));
		tmpintvalue2 = (((int) (tmpintvalue1 << 24)));
		tmpintvalue += ((int) (tmpintvalue2));
		return tmpintvalue;
	}
	
	//读短整数
	public virtual short ReadShort (byte[] databyte,int offset)
	{
		return System.BitConverter.ToInt16(databyte,offset);
	}
	
	//读浮点数
	public virtual System.Double ReadDouble (byte[] databyte,int offset)
	{
		return System.BitConverter.ToDouble(databyte,offset);
	}
	
	//读长整数
	public virtual System.Int64 ReadLong (byte[] databyte,int offset)
	{
		var tmpintvalue = 0L;
		var tmpintvalue1 = 0L;
		object tmpintvalue2 = null;
		
		// Eight bytes little-endian: bytes 0 to 3 form the low half and bytes 4 to 7 the high
		// half, each shifted by 8 times its position.
		tmpintvalue1 = ((int) (databyte[0+offset]));
		tmpintvalue += tmpintvalue1;
		tmpintvalue1 = ((int) (databyte[1+offset]));
		tmpintvalue2 = (((int) (tmpintvalue1 << 8)));
		tmpintvalue += ((int) (tmpintvalue2));		
		tmpintvalue1 = ((int) (databyte[2+offset]));
		tmpintvalue2 = (((int) (tmpintvalue1 << 16)));
		tmpintvalue += ((int) (tmpintvalue2));
		tmpintvalue1 = ((int) (databyte[3+offset]));
		tmpintvalue2 =(((long) (tmpintvalue1 << 24)));
		tmpintvalue += ((long) (tmpintvalue2));
		tmpintvalue1 = ((int) (databyte[4+offset]));
		tmpintvalue2 =(((long) (tmpintvalue1 << 32)));
		tmpintvalue += ((long) (tmpintvalue2));
		
		tmpintvalue1 = ((int) (databyte[5+offset]));
		tmpintvalue2 = (((long) (tmpintvalue1 << 40)));
		tmpintvalue += ((long) (tmpintvalue2));		
		
		tmpintvalue1 = ((int) (databyte[6+offset]));
		tmpintvalue2 = (((long) (tmpintvalue1 << 48)));
		tmpintvalue += ((long) (tmpintvalue2));
		
		tmpintvalue1 = ((int) (databyte[7+offset]));
		tmpintvalue2 = (((long) (tmpintvalue1 << 56)));
		tmpintvalue += ((long) (tmpintvalue2));		
		
		return tmpintvalue;
	}
	
	//把数据倒序并取反
	public virtual void DataDeCode (byte[] data,int datasize)
	{
		// Works on the buffer from index 0.
		DataDeCode (data,0,datasize);
	}
	
	public virtual void DataDeCode (byte[] data,int offset,int datasize)
	{
		if (datasize>0)
		{
			var tmpbyte = 0;
			var ii = 0;
			byte tmpbyte1  = 0;
			ii = 0;
			// Swaps byte ii with its mirror and inverts both as 0xFF minus the byte, working
			// inward. With an odd size the middle byte is neither moved nor inverted, so 01 02 03
			// becomes FC 02 FE, while 01 02 becomes FD FE. A size of 0 or less leaves the data
			// unchanged.
			while (ii<datasize/2) {
				tmpbyte = ((int) (data[offset+datasize-1 - (ii)]));
				data[offset+datasize-1 - (ii)] = data[offset+(ii)];
				data[offset+(ii)] = ((byte) (tmpbyte));
				tmpbyte1 = (((byte) (0xFF - data[offset+datasize-1 - (ii)])));
				data[offset+datasize-1 - (ii)] = tmpbyte1;
				tmpbyte1 = (((byte) (0xFF - data[offset+(ii)])));
				data[offset+(ii)] = tmpbyte1;
				ii ++ ;
			}
		}
	}
	
	public virtual void writeSocket (string theLine)
	{
		
		// Appends CRLF and flushes, so the line goes out at once.
		string s  = theLine + "\r\n";
		theWriter.Write (s);
		theWriter.Flush ();
		writesocketcount++;
	}
	
	public virtual void writeBSocket (byte[] writedata,int writedatasize)
	{
		// Sends nothing until ThreadListener has connected and set running, and nothing after Stop
		// clears it.
		if(running!=true)
		{
			return;
		}
		theBWriter.Write (writedata,0,writedatasize);
		theBWriter.Flush ();
		writebsocketcount++;
	}
	
	//tcp channel
	private void  ThreadListener ()
	{
		// Each run gets a fresh client, and the next Stop closes it.
		client = new TcpClient();
		runstep= 10;
		
		try {
			var hostInfo = (null as IPHostEntry);
			var httpipstart = ip.IndexOf("http://");
			if(httpipstart>=0)
			{
				UnityEngine.Debug.Log ("keyposhttp :" + httpipstart + "," + ip.Length);
				var ipstr = ip.Substring(httpipstart+7,ip.Length-httpipstart-7);
				UnityEngine.Debug.Log ("ipstr :" + ipstr);
				ip = ipstr;
			}
			hostInfo = Dns.GetHostEntry(""+ip);
			// ip keeps the host name, which the Host header below names.
			var hostip = ""+hostInfo.AddressList[0];

			runstep = 11;
			UnityEngine.Debug.Log ("UnitySocketHttp connect to ip:" + ip + " port:" + port);
			// Connects to the first resolved address.
			client.Connect(hostip,port);
			UnityEngine.Debug.Log ("UnitySocketHttp connect to ip:" + ip + " port:" + port + " ok!!");
			runstep= 12;
			running = true;
			
			

			theStream = client.GetStream ();
			theWriter = new StreamWriter(theStream);
			theBWriter = new BinaryWriter(theStream);

			
				
			// The buffer holds 10240 bytes, and each Read may add up to 512 at recvoffset. It
			// doubles when a Read would not fit, so a longer response is kept whole.
			var tmprecvbytesize  = 1024*10;
			recvByte = new byte[tmprecvbytesize];
			testByte2 = new byte[tmprecvbytesize];
			
			
			// A bare \n separates the request line from the Host header. This string's \r\n and
			// the one writeSocket appends end the header block.
			var tempstr = "GET /" + httpsendstr + " HTTP/1.1\nHost: " + ip + "\r\n";
			
			UnityEngine.Debug.Log ("sendstr :" + tempstr);
			writeSocket (tempstr);

			
			runstep = 13;
			
			
			var recvoffadd  = 0;
			
			runstep = 14;
			if(recvoffadd==1000)
			{
				runstep = 9999997;
				throw new SocketException (10053);
			}
			var readsize = 0u;
			
			// Per-fetch state starts from zero here, so the response always begins at recvByte[0].
			recvsafecode0  = 0;
			recvsafecode1  = 0;
			recvop0  = 0;
			recvop1  = 0;
			recvpacksize  = 0;
			recvdatasize  = 0;
			httprecvlen = 0;
			recvoffset = 0;
			runstep = 20;
			
			var oldrlen = 0;
			
			while (running && closed!=true) {
				// Runs the loop body at most once per 0.05 s of gametime.nowgametime, sleeping 20
				// ms between tries.
				if((gametime.nowgametime - runthreadlooptime)<0.05f)
				{
					System.Threading.Thread.Sleep (20);
					continue;
				}
				runthreadlooptime = gametime.nowgametime;
				readsize = 0;
				jsconnectok = 1; //连接成功
				runstep = 21;
				oldrlen = recvoffset;
				// renewtime marks the last pass that had data, and the 5-second stall check below
				// compares against it.
				if (theStream.DataAvailable==true) {
					renewtime = gametime.nowgametime;
					runstep = 22;
					if(recvoffset+512>recvByte.Length)
						System.Array.Resize(ref recvByte, recvByte.Length*2);
					readsize = ((uint)theStream.Read (recvByte,recvoffset,512));
					
					Debug.Log(updatecount + ",UnitySocketHttp recvoffset:"+recvoffset+",readsize:"+readsize);
					
					recvoffset += ((int) (readsize));
					jsconnectok = 1;

					if(recvoffset>0)
					{
						// The whole buffer is decoded again on every read, because the headers may
						// arrive split across reads.
						var checkrecvmsg = System.Text.Encoding.UTF8.GetString(recvByte,0,recvoffset);
						Debug.Log("checkrecvmsg:"+checkrecvmsg+","+updatecount);
						var keypos = checkrecvmsg.IndexOf("Content-Length:");
						if(keypos>=0)
						{
							var laststr = checkrecvmsg.Substring(keypos+"Content-Length:".Length,checkrecvmsg.Length-keypos-"Content-Length:".Length);
							var keypos2 = laststr.IndexOf("\n");
							// Until the line's newline arrives the length is taken as empty, so the
							// next pass reads on.
							var checkpos = laststr.Substring(0,keypos2>=0?keypos2:0);
							// checkpos holds the text after the colon up to the newline, such as a
							// space, 8 and a carriage return. int.Parse accepts that surrounding
							// whitespace.
							if(checkpos.Length>0)
							{
								var i = 0;
								var recvstr = "";
								// Walks forward line by line from the Content-Length line, for up
								// to 10 lines. When no further newline is found, recvstr gets the
								// last, unterminated line. Take Content-Length: 8, a blank line
								// and result=1: the third pass sets recvstr to result=1, whose 8
								// chars match.
								for (i=0;i<10;i++)
								{
									if(keypos>=0){
										keypos2 = keypos;
										keypos = checkrecvmsg.IndexOf("\n",keypos);
										if(keypos>=0)
											keypos++;
										else
										{
											recvstr = checkrecvmsg.Substring(keypos2,checkrecvmsg.Length-keypos2);
											break;
										}
									}
								}
								if(checkpos.Length>0)
									httprecvlen = int.Parse(checkpos);
								else
									httprecvlen = 0;

								// The checks wait until the received byte count reaches the length
								// plus 97, which is 105 bytes for a length of 8. Until then each
								// pass sleeps 100 ms and reads on.
								if((checkpos.Length>0)&&(httprecvlen>=0)&&(recvoffset>=97+httprecvlen))
								{
									// A zero length ends the fetch with exit code 9999993.
									if(int.Parse(checkpos)==0)
									{
										runstep = 9999993;
										closed = true;
										break;
									}
									else if((recvstr!=null)&&(recvstr.Length>0)&&(recvstr.Length==(int.Parse(checkpos))))
									{
										// Success, runstep 999, needs result= to appear with at
										// least the length's count of bytes received from its
										// position. A body without result= ends with 9999994. If
										// the body's length differs from the header, the pass just
										// goes on.
										var keyposret = checkrecvmsg.IndexOf("result=");
										UnityEngine.Debug.Log("laststr:"+recvstr+",oklen:"+int.Parse(checkpos)+",keypos:"+keyposret+","+gametime.nowgametime);
										if(keyposret>=0)
										{
											if((recvoffset-keyposret)>=(int.Parse(checkpos)))
											{
												useupdatetime = 0;
												runstep = 999;
												closed = true;
												break;
											}
										}
										else
										{
											runstep = 9999994;
											closed = true;
											break;
										}
									}
								}
								else
								{
									System.Threading.Thread.Sleep (100);
									continue;
								}
							}
							else
							{
								System.Threading.Thread.Sleep (100);
								continue;
							}
						}
						else
						{
							// With no Content-Length yet, a 404 status ends the fetch with
							// 9999995. Anything else waits 100 ms for more bytes.
							keypos = checkrecvmsg.IndexOf("404 Not Found");
							if(keypos>=0)
							{
								runstep = 9999995;
								closed = true;
								break;
							}
							System.Threading.Thread.Sleep (100);
							continue;
						}
					}
					
				} 
				
				//check renew
				if((gametime.nowgametime - renewtime)>5)
				{
					// Exits with 9999998 when more than 5 s have passed since data last arrived
					// and this pass added none. Passes that sleep and continue above skip this
					// check and the one below.
					if(oldrlen==recvoffset)
					{
						runstep = 9999998;
						closed = true;
						break;
					}
				}
				
				// A readable socket whose peek returns 0 bytes means the server closed the
				// connection, which exits with 9999999.
				if((client.Connected == true) && (client.Client.Poll(0, SelectMode.SelectRead))) {
					runstep = 81;
					closed = client.Client.Receive(testByte2, SocketFlags.Peek) == 0 ;
					runstep = 82;
					if(closed == true)
					{
						runstep = 9999999;
						UnityEngine.Debug.Log ("UnitySocketHttp offline!!");
						break;
					}
				}
				
				if(runstep<1000)
					runstep = 90;
				updatecount++;
			}
			return;
		} catch (System.InvalidOperationException e) {
			httprecvlen = -1;
			UnityEngine.Debug.Log ("TCP exception: " + e.Message);
			return;
		} catch (SocketException e) {
			// A socket error, such as a failed DNS lookup or Connect, leaves exit code 9999996.
			httprecvlen = -2;
			runstep = 9999996;
			UnityEngine.Debug.Log ("Socket exception: " + e.Message);
			return;
		} finally {
			// This block runs on every exit path. Cleanup needs closed set, runstep 0, or an exit
			// code of 10000 or more.
			httprecvlen = 1;
			UnityEngine.Debug.Log("UnitySocketHttp finally:"+closed);
			if(useupdatetime==0)
			{
				if((closed == true)||(runstep==0)||(runstep>=10000))
				{
					httprecvlen = 2;
					httprecvlen = 3;
					// Only a runstep below 1000, which includes 999, copies the response into
					// httpretstr. Exit codes of 9999993 and up leave it unchanged.
					if(runstep<1000){
						var rettmpmsg = System.Text.Encoding.UTF8.GetString(recvByte,0,recvoffset);
						httpretstr = rettmpmsg;
						UnityEngine.Debug.Log("UnitySocketHttp recvmsg:"+rettmpmsg);
					}
					httprecvlen = 4;
					
					if(!Boo.Lang.Runtime.RuntimeServices.EqualityOperator(theStream, null))
						theStream.Close ();
					
					httprecvlen = 5;
					
					client.Close ();
					// Returning runstep to 0 lets Stop's wait end early. Exit codes stay in
					// runstep after the thread ends.
					if(runstep<1000)
						runstep = 0;
					httprecvlen = 6;
					UnityEngine.Debug.Log("UnitySocketHttp Socket Close runstep:"+runstep);
				}
			}
		}
	}
}
