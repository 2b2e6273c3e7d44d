/*
 * Keeps one TCP connection to a game server, frames outgoing requests and hands each incoming
 * message to a handler. Start runs ThreadListener on a new thread, which connects, sends a text
 * line and a scrambled 12-byte greeting, waits for a three-byte reply, then loops reading
 * messages. Each message is a 24-byte header of six little-endian ints followed by packsize
 * payload bytes, both unscrambled by DataDeCode before recvopfun calls the handler that
 * AddOpFunction registered for the header's function code. SendOpData writes the same framing the
 * other way for the keep-alive and the table request methods, and nowsendop keeps sends from
 * different threads apart. Update repeats the thread's setup and reading only when useupdatetime
 * is positive, which Start never sets.
 */
using System;
using System.Threading;
using System.Net.Sockets;
using System.IO;
using UnityEngine;

[System.Serializable]
public class UnitySocket : System.Object {

	public String ip = "192.168.11.7"; // or IP address
	public int port = 5000;
	public Thread WorkerThread = null;
	public bool running = false;
	public NetworkStream theStream = null;
	public StreamWriter theWriter = null;
	public BinaryWriter theBWriter = null;
	public BinaryReader theBReader = null;
	/// <summary>
	/// 0 until the three-byte connect reply has been read in full, then 1; it decides whether a
	/// pass reads the reply or a framed message.
	/// </summary>
	public int jsconnectok = 0;
	/// <summary>
	/// Sized to 8 MiB at connect; SendOpData builds each 24-byte header in its first bytes, so it
	/// is shared by every send.
	/// </summary>
	public byte[] testByte =null;
	/// <summary>
	/// Only a target for the peek that checks whether the peer has closed; its contents are never
	/// read.
	/// </summary>
	public byte[] testByte2 =null;
	public bool closed = false;
	/// <summary>
	/// Progress marker written along the connect and read paths. SendOpData refuses to send while
	/// it is under 25, and the worker's finally block closes the socket when it is 0 or at least
	/// 10000.
	/// </summary>
	public int runstep = 0;
	/// <summary>
	/// Bytes of the current message received so far, header included: 0 to 24 while the header
	/// fills, then 24 plus the payload bytes already in recvByte.
	/// </summary>
	public int recvoffset = 0;
	/// <summary>
	/// Counter placed in the first header field of each send; it is incremented before use, so the
	/// first send after Start carries 20120706.
	/// </summary>
	public int sendopsafecode0 = 20120705;
	public float begintime = 0;
	public float sendkeepconnecttime = 0;
	public int duringsec =0;
	public int updatecount = 0;
	public float renewtime = 0;
	public TcpClient client =null;
	/// <summary>
	/// 0 means the worker thread does all reading; a positive value means the thread returns after
	/// connecting and Update does the setup and reading, at most once every 0.5 time units.
	/// </summary>
	public float useupdatetime = 0;
	/// <summary>
	/// Time of the worker loop's last full pass; passes closer together than 0.05 are skipped.
	/// </summary>
	public float runthreadlooptime = 0;

	public   byte[] sendByte = null;
	/// <summary>
	/// Payload buffer for incoming messages; a header announcing more bytes than its length closes
	/// the connection.
	/// </summary>
	public   byte[] recvByte = null;
	/// <summary>
	/// Holds the 24-byte header of the message currently being received, filled across several
	/// reads if needed.
	/// </summary>
	public   byte[] recvFlashSocketDataHead = null;
	public int opcount = 0;

	//-- data op socket
	public uint recvsafecode0 = 0;          //該傳數值,讓伺服器端紀錄
	public uint recvsafecode1 = 0;          //功能碼
	public int recvop0 = 0;
	public int recvop1 = 0;
	/// <summary>
	/// Payload length from the last header; it alone decides how many bytes are read after the
	/// header.
	/// </summary>
	public uint recvpacksize = 0;
	/// <summary>
	/// Passed on to the handler unchanged; the read path does not use it.
	/// </summary>
	public uint recvdatasize = 0;

	//-- count
	public int writesocketcount = 0;
	public int writebsocketcount = 0;
	public int sendopcount = 0;
	public float sendoptime = 0;

	/// <summary>
	/// 1 while a SendOpData call owns the writer, 0 otherwise; changed with Interlocked so header
	/// and payload of two sends never mix.
	/// </summary>
	public int nowsendop = 0;

	/// <summary>
	/// Handlers indexed by the function code in the second header field; recvopfun looks them up
	/// there.
	/// </summary>
	public UnityScript.Lang.Array opfunction = new UnityScript.Lang.Array();
	/// <summary>
	/// Records which of the four keep-alive call sites sent last, with the game time it did so.
	/// </summary>
	public string sendop2text = "";
/// <summary>
/// UnityEngine.Random.Range with int bounds excludes the upper one, so adding 1 makes endnumber
/// reachable: RandomRange(1, 6) returns one of 1 to 6.
/// </summary>
public virtual  float RandomRange( int beginnumber ,  int endnumber ) {
return UnityEngine.Random.Range(beginnumber, endnumber+1 );
}
/// <summary>
/// Packs local time into decimal digits YYYYMMDDhhmmssmmm: year times 10^13, month 10^11, day 10^9,
/// hour 10^7, minute 10^5, second 10^3, plus milliseconds. Hour 13, minute 5, second 9, millisecond
/// 42 add 130509042.
/// </summary>
public virtual  ulong GetNowTime() {
ulong returninteger = 0;
ulong temp = 0;
temp = 1000000;
temp = 10000000 * temp;
returninteger = 	((ulong)(System.DateTime.Now.Year*(long)temp ));
temp = 10000;
temp = 10000000 * temp;
returninteger = ((ulong)(System.DateTime.Now.Month*(long)temp ))+returninteger;
temp = 100;
temp = 10000000 * temp;
returninteger = ((ulong)(System.DateTime.Now.Day*(long)temp ))+returninteger;
temp = 100000;
temp = 100 * temp;
returninteger = ((ulong)(System.DateTime.Now.Hour*(long)temp ))+returninteger;
temp = 1000;
temp = 100 * temp;
returninteger = ((ulong)(System.DateTime.Now.Minute*(long)temp ))+returninteger;
temp = 10;
temp = 100 * temp;
returninteger = ((ulong)(System.DateTime.Now.Second*(long)temp ))+returninteger;
returninteger = ((ulong)(System.DateTime.Now.Millisecond*1 ))+returninteger;
return returninteger;
}
/// <summary>
/// Registers a handler under a function code; a later call with the same code replaces the earlier
/// handler.
/// </summary>
public virtual  void AddOpFunction( int addopid ,  Boo.Lang.ICallable opfun ) {
opfunction[addopid]= opfun;
}
/// <summary>
/// Finds the handler for safecode1 and passes it the header fields, the payload buffer and this
/// socket, returning its result as an int. It returns -1 and logs when the code is beyond the table
/// or has no handler.
/// </summary>
public virtual  int recvopfun( uint safecode0 ,  uint safecode1 ,  uint op0 ,  uint op1 ,  uint packsize ,  uint datasize ,  byte[] recvbyte ) {
if( ((int)safecode1) < opfunction.length  ){ 
 Boo.Lang.ICallable fun = (Boo.Lang.ICallable)opfunction[((int)safecode1)]; 
if( fun != null ){ 
return System.Convert.ToInt32(fun.Call(new object[]{ safecode0 ,safecode1 ,op0 ,op1 ,packsize ,datasize ,recvbyte ,this }));
}else{ 
 Debug.Log( ("no fun:")+(safecode1) );
}
}else{ 
 Debug.Log( ("out range fun:")+(safecode1) );
}
return -1;
}
/// <summary>
/// Times are taken before the thread starts so the keep-alive timer counts from here. useupdatetime
/// is set to 0 just before its test, so Update stays idle and ThreadListener does connecting and
/// reading.
/// </summary>
public virtual  void Start() {
begintime = gametime.nowgametime;
sendkeepconnecttime = gametime.nowgametime;
renewtime = gametime.nowgametime;
runstep = -10;
sendopsafecode0 = 20120705;
runstep = 1;
WorkerThread = new Thread(new ThreadStart( ThreadListener )); 
runstep = 2;
useupdatetime = 0;
if( 0<useupdatetime )
useupdatetime = gametime.nowgametime;
runthreadlooptime = 0;
WorkerThread.Start();
}
/// <summary>
/// Clears streams, counters and running without waiting for the worker thread; the thread sees
/// running false on its next loop check. runstep 0 also makes the worker's finally block close the
/// socket if it is still running.
/// </summary>
public virtual  void Stop() {
running = false;
if( WorkerThread != null )
WorkerThread = null;
theWriter = null;
theBWriter = null;
theBReader = null;
theStream = null;
jsconnectok = 0;
closed = false;
runstep = 0;
recvoffset = 0;
begintime = 0;
sendkeepconnecttime = 0;
duringsec =0;
updatecount = 0;
renewtime = 0;
client.Close();
}
/// <summary>
/// Reads one float per whole group of four bytes in machine byte order; trailing bytes are dropped,
/// so 10 bytes give 2 floats from bytes 0 to 7.
/// </summary>
public virtual  float[] byteArrayToFloatArray( byte[] inputData ) {
float[] temp = new float[(((System.Array)inputData).Length)/4];
int tempint = 0;
int i = 0;
for (i = 0; ((i+3 < ((System.Array)inputData).Length) && (false || ( (i < (((System.Array)inputData).Length+3)) ) ) ); i+=(int)4) {
temp[tempint]= System.BitConverter.ToSingle(inputData, i );
tempint++;
}
return temp;
}
/// <summary>
/// Inverse of byteArrayToFloatArray: each float becomes four bytes at index i*4, in machine byte
/// order.
/// </summary>
public virtual  byte[] FloatArrayTobyteArray( float[] inputData ) {
int i = 0;
int j = 0;
byte[] temp = new byte[((System.Array)inputData).Length*4];
Debug.Log( ("FloatArrayTobyteArray:")+(((System.Array)inputData).Length*4) );
for (i = 0; ((i < ((System.Array)inputData).Length) && (false || ( (i < (((System.Array)inputData).Length+3)) ) ) ); i+=(int)1) {
byte[] bytearray = System.BitConverter.GetBytes(inputData[(i)]);
for (j = (int)0; ((j < 4) && (false || ( (j < (j+3)) ) ) ); j+=(int)1) {
temp[(i*4+j)]= bytearray[(j)];
}
}
return temp;
}
public virtual  void WriteFloat( byte[] databyte ,  int offset ,  float datavalue ) {
byte[] bytearray = System.BitConverter.GetBytes(datavalue);
bytearray.CopyTo(databyte, offset );
} 
/// <summary>
/// Writes little-endian regardless of platform: 123 becomes {0x7B, 0, 0, 0} at offset.
/// </summary>
public virtual  void WriteInt( byte[] databyte ,  int offset ,  int datavalue ) {
databyte[(0+offset)]= ((byte)((datavalue&((int)(255)))));
databyte[(1+offset)]= ((byte)(((datavalue>>(int)8)&((int)(255)))));
databyte[(2+offset)]= ((byte)(((datavalue>>(int)16)&((int)(255)))));
databyte[(3+offset)]= ((byte)(((datavalue>>(int)24)&((int)(255)))));
} 
/// <summary>
/// ReadFloat, ReadShort and ReadDouble use BitConverter and so follow machine byte order, while
/// ReadInt and ReadLong below fix little-endian.
/// </summary>
public virtual  float ReadFloat( byte[] databyte ,  int offset ) {
return System.BitConverter.ToSingle(databyte, offset );
} 
/// <summary>
/// Inverse of WriteInt; the byte shifted by 24 lands in the sign bit, so {0, 0, 0, 0x80} reads as
/// int.MinValue. The += works because the four shifted bytes never overlap.
/// </summary>
public virtual  int ReadInt( byte[] databyte ,  int offset ) {
int datavalue = 0;
int temp = 0;
temp = databyte[(0+offset)];
datavalue+=temp;
temp = databyte[(1+offset)];
datavalue+=((int)(((int)(temp)) << (int)8));
temp = databyte[(2+offset)];
datavalue+=((int)(((int)(temp)) << (int)16));
temp = databyte[(3+offset)];
datavalue+=((int)(((int)(temp)) << (int)24));
return datavalue;
} 
public virtual  short ReadShort( byte[] databyte ,  int offset ) {
return System.BitConverter.ToInt16(databyte, offset );
} 
public virtual  double ReadDouble( byte[] databyte ,  int offset ) {
return System.BitConverter.ToDouble(databyte, offset );
} 
/// <summary>
/// Same little-endian assembly as ReadInt over eight bytes.
/// </summary>
public virtual  long ReadLong( byte[] databyte ,  int offset ) {
long datavalue = 0;
long temp = 0;
temp = databyte[(0+offset)];
datavalue+=temp;
temp = databyte[(1+offset)];
datavalue+=(temp << 8);
temp = databyte[(2+offset)];
datavalue+=(temp << 16);
temp = databyte[(3+offset)];
datavalue+=(temp << 24);
temp = databyte[(4+offset)];
datavalue+=(temp << 32);
temp = databyte[(5+offset)];
datavalue+=(temp << 40);
temp = databyte[(6+offset)];
datavalue+=(temp << 48);
temp = databyte[(7+offset)];
datavalue+=(temp << 56);
return datavalue;
} 
public virtual  void DataDeCode( byte[] data ,  int datasize ) {
DataDeCode(data ,0 ,datasize );
} 
/// <summary>
/// Scrambles in place by reversing the byte range and inverting each byte (255 - b), so applying it
/// twice restores the input. Example: {0x01, 0x02, 0x03} becomes {0xFC, 0x02, 0xFE}. With an odd
/// size the middle byte is neither swapped nor inverted. Zero or negative sizes leave the data
/// unchanged.
/// </summary>
public virtual  void DataDeCode( byte[] data ,  int offset ,  int datasize ) {
if( 0<datasize ){ 
int i = 0;
int temp = 0;
for (i = 0; ((i < ((int)(datasize/2))) && (false || ( (i < (((int)(datasize/2))+3)) ) ) ); i+=(int)1) {
temp = data[(offset+datasize-1-i)];
data[(offset+datasize-1-i)]= data[(offset+i)];
data[(offset+i)]= ((byte)(temp));
data[(offset+datasize-1-i)]= ((byte)((255-data[(offset+datasize-1-i)])));
data[(offset+i)]= ((byte)((255-data[(offset+i)])));
}
}
} 
/// <summary>
/// Appends CRLF and flushes, so the peer receives a whole text line; does nothing until the worker
/// has connected and set running.
/// </summary>
public virtual  void writeSocket( string theLine ) {
if( running == false  )
return ;
string tmpString = theLine+( "\r\n" );
theWriter.Write(tmpString);
theWriter.Flush();
writesocketcount++;
} 
/// <summary>
/// Writes raw bytes with no framing or scrambling; does nothing while not running.
/// </summary>
public virtual  void writeBSocket( byte[] writedata ,  int writedatasize ) {
if( running == false  )
return ;
theBWriter.Write(writedata,0 ,writedatasize );
theBWriter.Flush();
writebsocketcount++;
} 
/// <summary>
/// Frames one request: a 24-byte header of six little-endian ints (counter, function code, op0,
/// op1, packsize, datasize) followed by packsize bytes from sendbyte at sendoffset. Sends are
/// dropped silently while not running or while runstep is under 25.
/// </summary>
public virtual  void SendOpData( uint safecode0 ,  uint safecode1 ,  uint op0 ,  uint op1 ,  uint packsize ,  uint datasize ,  byte[] sendbyte ,  int sendoffset ) {
if( running == false  )
return ;
if( runstep < 25 )
return ;
// Waits until no other send is in progress so that header and payload from two threads never
// interleave. The check of nowsendop and its set to 1 are one atomic step.
while( Interlocked.CompareExchange(ref nowsendop, 1, 0) != 0 ) {
 Debug.Log( ("Wait SendOpData sendopcount:")+(sendopcount)+(" nowsafecode1:")+(safecode1) );

Thread.Sleep(5);
}
// Already 1 after the exchange above; left as is.
nowsendop = 1;
try {
sendopsafecode0++;
if( safecode1 != ((uint)2) ){ 
 Debug.Log( ("sendopsafecode0:")+(sendopsafecode0)+(" safecode1:")+(safecode1)+(" op0:")+(op0)+(" op1:")+(op1)+(" datasize:")+(datasize) );
}
WriteInt(testByte,0 ,sendopsafecode0 );
WriteInt(testByte,4 ,(int)safecode1 );
WriteInt(testByte,8 ,(int)op0 );
WriteInt(testByte,12 ,(int)op1 );
WriteInt(testByte,16 ,(int)packsize );
WriteInt(testByte,20 ,(int)datasize );
// Scrambles header bytes 4 to 23 only, so the counter in bytes 0 to 3 goes out unscrambled.
DataDeCode(testByte ,4 ,20 );
theBWriter.Write(testByte,0 ,24 );
if( 0<(int)packsize ){ 
if( 8192<(int)packsize )
 Debug.Log( ("big:")+(packsize)+(" sendbyte:")+(((System.Array)sendbyte).Length) );
// The payload is scrambled in place for writing and scrambled again after, which restores the
// caller's buffer because DataDeCode undoes itself.
DataDeCode(sendbyte ,sendoffset ,(int)packsize );
theBWriter.Write(sendbyte,sendoffset ,(int)packsize );
DataDeCode(sendbyte ,sendoffset ,(int)packsize );
if( 8192<(int)packsize )
 Debug.Log( ("big ok:")+(packsize)+(" sendbyte:")+(((System.Array)sendbyte).Length) );
}
theBWriter.Flush();
sendoptime = gametime.nowgametime;
sendopcount++;
}finally {
// Cleared also when a write throws, so later sends do not wait forever.
nowsendop = 0;
}
} 
/// <summary>
/// Returns at once unless the worker has connected and useupdatetime is nonzero. In that mode it
/// lazily creates the streams and sends the greeting, then reads the connect reply or one message
/// step like ThreadListener, checks for a closed peer and sends the keep-alive.
/// </summary>
public virtual  void Update() {
bool b = true ;
if( client != null && running == b  ){ 
if( useupdatetime == 0.0f )
return ;
Debug.Log( ("Update()") );
if( 0<useupdatetime ){ 
if( gametime.nowgametime-useupdatetime < 0.5f )
return ;
useupdatetime = gametime.nowgametime;
}
if( 0<useupdatetime &&theStream == null ){ 
theStream = client.GetStream();
theWriter = new StreamWriter((System.IO.Stream)theStream);
theBWriter = new BinaryWriter((System.IO.Stream)theStream);
theBReader = new BinaryReader((System.IO.Stream)theStream);
int bytesize = 1024*1024*8;
sendByte = new byte[bytesize ];
recvByte = new byte[bytesize ];
recvFlashSocketDataHead = new byte[24];
testByte = new byte[bytesize ];
testByte2 = new byte[bytesize ];
int i = 0;
for (i = 0; ((i < 7) && (false || ( (i < (7+1)) ) ) ); i+=(int)1) {
sendByte[(i)]= ((byte)(i));

}
sendByte[(7)]= 0;
WriteInt(sendByte,8 ,123 );
DataDeCode(sendByte ,12 );
writeSocket("jsconnect2");
writeBSocket(sendByte ,12 );
runstep = 13;
}
// These receive fields are reset on every Update call before reading.
uint bytesize2 = ((uint)0);
recvsafecode0 = ((uint)0);
recvsafecode1 = ((uint)0);
recvop0 = 0;
recvop1 = 0;
recvpacksize = ((uint)0);
recvdatasize = ((uint)0);
recvoffset = 0;
runstep = 20;
if( 20<=runstep && running == true && closed == false  ){ 
bytesize2 = ((uint)0);
if( jsconnectok == 0 ){ 
runstep = 21;
if( theStream.DataAvailable == true  ){ 
runstep = 22;
bytesize2 = ((uint)theStream.Read(recvByte, recvoffset , 3 -recvoffset ));
recvoffset = recvoffset+ (int)bytesize2;
Debug.Log( ("connect ok check:")+(recvoffset) );
if( recvoffset == 3 ){ 
runstep = 23;
recvByte[(3)]= 0;
begintime = gametime.nowgametime;
runstep = 24;
runstep = 25;
SendOpData(0u ,2u ,0u ,0u ,0u ,0u ,null ,0 );
sendop2text = "1 sendop2:"+gametime.nowgametime;
runstep = 26;
jsconnectok = 1;
recvoffset = 0;
}
}
}else{ 
if( ((int)updatecount%1)==0  ){ 
runstep = 50;
if( theStream.DataAvailable == true  ){ 
renewtime = gametime.nowgametime;
runstep = 51;
if( recvoffset < 24 ){ 
runstep = 52;
bytesize2 = ((uint)theStream.Read(recvFlashSocketDataHead, recvoffset , 24 -recvoffset ));
runstep = 53;
recvoffset = recvoffset+ (int)bytesize2;
if( recvoffset == 24 ){ 
runstep = 54;
DataDeCode(recvFlashSocketDataHead ,24 );
recvsafecode0 = ((uint)ReadInt(recvFlashSocketDataHead ,0 ));
recvsafecode1 = ((uint)ReadInt(recvFlashSocketDataHead ,4 ));
recvop0 = ReadInt(recvFlashSocketDataHead ,8 );
recvop1 = ReadInt(recvFlashSocketDataHead ,12 );
recvpacksize = ((uint)ReadInt(recvFlashSocketDataHead ,16 ));
recvdatasize = ((uint)ReadInt(recvFlashSocketDataHead ,20 ));
bytesize2 = ((uint)0);
runstep = 55;
}
}
if( 24<=recvoffset ){ 
runstep = 60;
if( ((uint)((System.Array)recvByte).Length) < recvpacksize ){ 
 Debug.Log( ("packsize out of range:")+(recvpacksize) );
closed = true;
return ;
}
if( 0<(int)recvpacksize ){
bytesize2 = ((uint)theStream.Read(recvByte, recvoffset -24 , System.Convert.ToInt32(recvpacksize - (recvoffset - 24)) ));
recvoffset = recvoffset+ (int)bytesize2;
}
else
bytesize2 =((uint)0);
runstep = 61;
if( recvoffset-24 == recvpacksize ){ 
runstep = 62;
DataDeCode(recvByte ,((int)(recvpacksize)) );

runstep = 63;
recvopfun(recvsafecode0 ,recvsafecode1 ,((uint)recvop0) ,((uint)recvop1) ,recvpacksize ,recvdatasize ,recvByte );

runstep = 64;
recvoffset = 0;
opcount++;
runstep = 65;
}
runstep = 66;
}
}else{ 
runstep = 70;
Thread.Sleep(10);
runstep = 71;
}
runstep = 80;
}
// Poll with SelectRead is true when data is waiting or the peer has closed; a peek that returns 0
// bytes means closed.
if( client.Connected && client.Client.Poll(0,SelectMode.SelectRead) ){
runstep = 81;
closed = ((client.Client.Receive(testByte2 , SocketFlags.Peek))==0);
runstep = 82;
if( closed == b  ){ 
runstep = 9999999;
Debug.Log( ("offline!!") );
return ;
}
}
if( runstep < 1000 )
runstep = 90;
}
if( 26<=runstep ){ 
runstep = 100;
if( closed == false  ){ 
runstep = 101;
duringsec = (int)(gametime.nowgametime-sendkeepconnecttime);
if( 5<=duringsec ){ 
runstep = runstep+1;
sendkeepconnecttime = gametime.nowgametime;
if( runstep >= 28 ){ 
runstep = 102;
SendOpData(0u ,2u ,0u ,0u ,0u ,0u ,null ,0 );
sendop2text = "2 sendop2:"+gametime.nowgametime;
runstep = 103;
}
}
}
runstep = 104;
}
updatecount++;
}
}

} 
 /// <summary>
 /// Runs on WorkerThread. Connects, sets running, creates the streams and 8 MiB buffers, sends the
 /// greeting, then loops until running is false or closed is set. Each pass either completes the
 /// connect reply or advances the current message, then checks for a closed peer and the
 /// keep-alive.
 /// </summary>
 private  void ThreadListener() {
bool b = true ;

client = new TcpClient();
runstep = 10;
Debug.Log( ("begin connect to ip:")+(ip)+(" port:")+(port) );

try {
runstep = 11;
Debug.Log( ("connect to ip:")+(ip)+(" port:")+(port) );
client.Connect(ip, port);

runstep = 12;
running = true;
// In Update mode the thread ends here after connecting; useupdatetime is nonzero, so the finally
// block leaves the connection open for Update.
if( 0<useupdatetime )
return ;
theStream = client.GetStream();
theWriter = new StreamWriter((System.IO.Stream)theStream);
theBWriter = new BinaryWriter((System.IO.Stream)theStream);
theBReader = new BinaryReader((System.IO.Stream)theStream);
int bytesize = 1024*1024*8;
sendByte = new byte[bytesize ];
recvByte = new byte[bytesize ];
recvFlashSocketDataHead = new byte[24];

testByte = new byte[bytesize ];
testByte2 = new byte[bytesize ];
int i = 0;
// Greeting payload: bytes 0 to 6 hold 0 to 6, byte 7 is 0, bytes 8 to 11 hold 123 little-endian,
// and all 12 bytes are then scrambled. It follows the text line "jsconnect2".
for (i = 0; ((i < 7) && (false || ( (i < (7+1)) ) ) ); i+=(int)1) {
sendByte[(i)]= ((byte)(i));
}
sendByte[(7)]= 0;
WriteInt(sendByte,8 ,123 );
DataDeCode(sendByte ,12 );
writeSocket("jsconnect2");
writeBSocket(sendByte ,12 );
runstep = 13;
runstep = 14;
uint bytesize2 = ((uint)0);
recvsafecode0 = ((uint)0);
recvsafecode1 = ((uint)0);
recvop0 = 0;
recvop1 = 0;
recvpacksize = ((uint)0);
recvdatasize = ((uint)0);
recvoffset = 0;
updatecount = 0;
runstep = 20;
while( running == true && closed == false  ){  

// Limits the loop to one pass per 0.05 units of game time; between passes the thread sleeps 5 ms.
if( gametime.nowgametime-runthreadlooptime < 0.05f ){ 
Thread.Sleep(5);
continue;
}
runthreadlooptime = gametime.nowgametime;
bytesize2 = ((uint)0);
if( jsconnectok == 0 ){ 
runstep = 21;
if( theStream.DataAvailable == true  ){ 
runstep = 22;
// The server's connect reply is three bytes, which may arrive over several reads. jsconnectok is
// set once all three are in.
bytesize2 = ((uint)theStream.Read(recvByte, recvoffset , 3 -recvoffset ));
recvoffset = recvoffset+ (int)bytesize2;
Debug.Log( ("connect ok check:")+(recvoffset) );
if( recvoffset == 3 ){ 
runstep = 23;
recvByte[(3)]= 0;
begintime = gametime.nowgametime;
runstep = 24;
runstep = 25;
SendOpData(0u ,2u ,0u ,0u ,0u ,0u ,null ,0 );
sendop2text = "3 sendop2:"+gametime.nowgametime;
runstep = 26;
jsconnectok = 1;
recvoffset = 0;
}


}else{
// Until the reply has started arriving, the pass skips the closed-peer check and the keep-alive.
continue;
}
}else{ 
if( ((int)updatecount%1)==0  && useupdatetime == 0 ){ 
runstep = 50;
if( theStream.DataAvailable == true  ){ 
renewtime = gametime.nowgametime;
runstep = 51;
// A header may arrive over several passes; each read asks only for the bytes still missing, 24
// minus recvoffset.
if( recvoffset < 24 ){ 
runstep = 52;
bytesize2 = ((uint)theStream.Read(recvFlashSocketDataHead, recvoffset , 24 -recvoffset ));
runstep = 53;
recvoffset = recvoffset+ (int)bytesize2;
// With all 24 bytes in, the whole header is unscrambled and split into six little-endian ints.
if( recvoffset == 24 ){ 
runstep = 54;
DataDeCode(recvFlashSocketDataHead ,24 );
recvsafecode0 = ((uint)ReadInt(recvFlashSocketDataHead ,0 ));
recvsafecode1 = ((uint)ReadInt(recvFlashSocketDataHead ,4 ));
recvop0 = ReadInt(recvFlashSocketDataHead ,8 );
recvop1 = ReadInt(recvFlashSocketDataHead ,12 );
recvpacksize = ((uint)ReadInt(recvFlashSocketDataHead ,16 ));
recvdatasize = ((uint)ReadInt(recvFlashSocketDataHead ,20 ));
bytesize2 = ((uint)0);
runstep = 55;

}
}
// Runs on the same pass that completes the header, so a message with no payload is dispatched at
// once.
if( 24<=recvoffset ){ 
runstep = 60;
// Rejects payloads larger than the 8 MiB buffer; closed makes the finally block close the socket.
if( ((uint)((System.Array)recvByte).Length) < recvpacksize ){ 
 Debug.Log( ("packsize out of range:")+(recvpacksize) );
closed = true;
break;
}
if( 0<(int)recvpacksize ){
// Payload bytes go to recvByte from index 0, found as recvoffset minus 24. With packsize 40, a
// read of 30 bytes moves recvoffset from 24 to 54 and the next pass asks for the last 10.
bytesize2 = ((uint)theStream.Read(recvByte, recvoffset -24 , System.Convert.ToInt32(recvpacksize - (recvoffset - 24)) ));
recvoffset = recvoffset+ (int)bytesize2;
}
else
bytesize2 =((uint)0);
runstep = 61;
if( recvoffset-24 == recvpacksize ){ 
runstep = 62;
// bytesize2 is positive when this pass read payload bytes; a zero-length payload has nothing to
// unscramble.
if( 0<bytesize2 ){ 
DataDeCode(recvByte ,((int)(recvpacksize)) );

runstep = 63;
}
if( 1024<(int)recvpacksize )
 Debug.Log( ("接收指令資料3:")+(recvsafecode1)+(" op0:")+(recvop0)+(" op1:")+(recvop1)+( " recvpacksize:" )+(recvpacksize)+( " readsize:" )+(bytesize2) );

recvopfun(recvsafecode0 ,recvsafecode1 ,((uint)recvop0) ,((uint)recvop1) ,recvpacksize ,recvdatasize ,recvByte );
runstep = 64;
// Resetting recvoffset starts the next header read at byte 0 of recvFlashSocketDataHead.
recvoffset = 0;
opcount++;
runstep = 65;
}
runstep = 66;
}
}else{ 
runstep = 70;

runstep = 71;
}
runstep = 80;
}
if( client.Connected && client.Client.Poll(0,SelectMode.SelectRead) ){
runstep = 81;
// Once closed is set, the peek is not repeated.
if( closed == false  )
closed = ((client.Client.Receive(testByte2 , SocketFlags.Peek))==0);
runstep = 82;
if( closed == b  ){ 
runstep = 9999999;
Debug.Log( ("offline!!") );
break;
}
}
// Paths that set a value of 1000 or more leave the loop first, so each pass that gets here ends
// with runstep 90.
if( runstep < 1000 )
runstep = 90;
}
// runstep is 90 here on every pass that reaches it, so the keep-alive check runs each pass.
if( 26<=runstep ){ 
runstep = 100;
if( closed == false  ){ 
runstep = 101;
duringsec = (int)(gametime.nowgametime-sendkeepconnecttime);
// Sends a keep-alive (function code 2) once at least 5 seconds have passed. runstep is 101 here,
// so the increment always passes 28 and the keep-alive goes out every 5 seconds.
if( 5<=duringsec ){ 
runstep = runstep+1;
sendkeepconnecttime = gametime.nowgametime;
if( runstep >= 28 ){ 
runstep = 102;
SendOpData(0u ,2u ,0u ,0u ,0u ,0u ,null ,0 );
sendop2text = "4 sendop2:"+gametime.nowgametime;
runstep = 103;

}
}
}
runstep = 104;
}
updatecount++;
}
//end while

return ;

}catch (InvalidOperationException e) {
// Only these two exception types are caught and logged; others leave the thread through the
// finally block.
Debug.Log( ("TCP exception: "+(e.Message)) );
}catch (SocketException e) {
Debug.Log( ("Socket exception: "+(e.Message)) );
}finally {
// The socket is closed only in thread mode and only when the peer closed, Stop set runstep 0, or a
// step of 10000 or more was reached. A failed Connect leaves runstep at 11, so this block does not
// close the client.
if( useupdatetime == 0 )
if(closed == b || runstep == 0 || 10000 <= runstep  ){ 
if( theStream != null  )
theStream.Close();
client.Close();
runstep = -1;
WorkerThread = null;
Debug.Log( ("Socket Close") );
}
}
} 
/// <summary>
/// Sends function code 2001 with 13 ints as a 52-byte little-endian payload; packsize and datasize
/// are both 52.
/// </summary>
public virtual  void JoinMjTable( int tableid ,  int addplayerpos ,  int gamemode ,  int racemode ,  int rulemode ,  int players ,  int turns ,  int thinksec ,  int basemoney ,  int taimoney ,  int hurule ,  int playrule ,  int seeflower ) {
byte[] sendbyte = new byte[52];
WriteInt(sendbyte,0 ,tableid );
WriteInt(sendbyte,4 ,addplayerpos );
WriteInt(sendbyte,8 ,gamemode );
WriteInt(sendbyte,12 ,racemode );
WriteInt(sendbyte,16 ,rulemode );
WriteInt(sendbyte,20 ,players );
WriteInt(sendbyte,24 ,turns );
WriteInt(sendbyte,28 ,thinksec );
WriteInt(sendbyte,32 ,basemoney );
WriteInt(sendbyte,36 ,taimoney );
WriteInt(sendbyte,40 ,hurule );
WriteInt(sendbyte,44 ,playrule );
WriteInt(sendbyte,48 ,seeflower );
SendOpData(0u ,2001u ,0u ,0u ,((uint)((System.Array)sendbyte).Length ),((uint)((System.Array)sendbyte).Length ),sendbyte ,0 );
} 
public virtual  void LeaveMjTable() {
// Function code 2002 with no payload.
SendOpData(0u ,2002u ,0u ,0u ,0u ,0u ,null ,0 );
} 
/// <summary>
/// Function code 2003 with op0 0 and a 40-byte payload of ten little-endian ints.
/// </summary>
public virtual  void JoinAutoMjTable( int charid ,  int createplayers ,  int turncount ,  int thinksec ,  int basemoney ,  int taivalue ,  int hurule ,  int playrule ,  int seewordflower ,  int confirmplayers ) {
byte[] sendbyte = new byte[40];
WriteInt(sendbyte,0 ,charid );
WriteInt(sendbyte,4 ,createplayers );
WriteInt(sendbyte,8 ,turncount );
WriteInt(sendbyte,12 ,thinksec );
WriteInt(sendbyte,16 ,basemoney );
WriteInt(sendbyte,20 ,taivalue );
WriteInt(sendbyte,24 ,hurule );
WriteInt(sendbyte,28 ,playrule );
WriteInt(sendbyte,32 ,seewordflower );
WriteInt(sendbyte,36 ,confirmplayers );
SendOpData(0u ,2003u ,0u ,0u ,((uint)((System.Array)sendbyte).Length ),((uint)((System.Array)sendbyte).Length ),sendbyte ,0 );
} 
/// <summary>
/// Same payload layout and function code as JoinAutoMjTable, told apart only by op0 4.
/// </summary>
public virtual  void JoinNewGame4Training( int charid ,  int createplayers ,  int turncount ,  int thinksec ,  int basemoney ,  int taivalue ,  int hurule ,  int playrule ,  int seewordflower ,  int confirmplayers ) {
byte[] sendbyte = new byte[40];
WriteInt(sendbyte,0 ,charid );
WriteInt(sendbyte,4 ,createplayers );
WriteInt(sendbyte,8 ,turncount );
WriteInt(sendbyte,12 ,thinksec );
WriteInt(sendbyte,16 ,basemoney );
WriteInt(sendbyte,20 ,taivalue );
WriteInt(sendbyte,24 ,hurule );
WriteInt(sendbyte,28 ,playrule );
WriteInt(sendbyte,32 ,seewordflower );
WriteInt(sendbyte,36 ,confirmplayers );
SendOpData(0u ,2003u ,4u ,0u ,((uint)((System.Array)sendbyte).Length ),((uint)((System.Array)sendbyte).Length ),sendbyte ,0 );
} 
public virtual  void LeaveAutoMjTable() {
// Function code 2004 with no payload.
SendOpData(0u ,2004u ,0u ,0u ,0u ,0u ,null ,0 );
} 
public virtual  void SendMjNextStep( int setstep ) {
// BitConverter gives four bytes in machine byte order, not through WriteInt; sent as function code
// 4001 with packsize 4.
byte[] sendbyte = BitConverter.GetBytes(setstep);
SendOpData(0u ,4001u ,0u ,0u ,((uint)((System.Array)sendbyte).Length ),((uint)((System.Array)sendbyte).Length ),sendbyte ,0 );
} 
}
