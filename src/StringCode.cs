/*
 * Encodes and decodes short text messages and Base64 payloads with character substitution tables,
 * pair swapping and digit checksums. encodestr embeds a nine-digit send counter and a four-digit
 * checksum at fixed positions, hides zero digits as random letters, substitutes every character
 * through charrndtable and swaps adjacent pairs; decodestr runs these steps in reverse and checks
 * the checksum before returning the message. encodebase64str and decodebase64str wrap Base64 text
 * with an eight-character header of two substituted character-code sums. All methods share static
 * tables and state, so initcharrndtable must run before any of them.
 */
using UnityEngine; 
using System;
using System.Text;
using System.Security;
using System.Security.Cryptography;

[System.Serializable]
public class StringCode {
	
	/// <summary>
	/// Two slots per character value: value v is written as slot 2v or 2v+1, and any filled slot j
	/// reads back as chartable[j/2].
	/// </summary>
	public static char[]  charrndtable  =  new char[80];

	/// <summary>
	/// Maps a character value from getcharvalue back to its character: 0-9 digits, 10-35 lowercase
	/// letters, 36 '=' and 37 '&amp;'.
	/// </summary>
	public static char[]  chartable  =  new char[40];

	public static int encodesafecode;

	/// <summary>
	/// Slot 0 holds the checksum computed by the last decodestr call and slot 1 the checksum it
	/// read from the message.
	/// </summary>
	public static int[]  decodesafecode  =  new int[2];

	public static int decodesendid;

	/// <summary>
	/// Guard so the tables are filled only once; until then every entry is '\0'.
	/// </summary>
	public static int  initcharrndtables = 0;
	public static int lastsendcount = 0;
	
	/// <summary>
	/// Clears both tables, then fills them; charrndtable keeps '\0' in every slot not assigned
	/// below.
	/// </summary>
	public static void initcharrndtable(){
		if(initcharrndtables>0)return;
		initcharrndtables++;
		int i = 0;
		for(i=0;i<80;i++){
			charrndtable[i] = '\0';
			if(i<40)chartable[i] = '\0';
		}
		decodesafecode[0] = 0;
		decodesafecode[1] = 0;
		chartable[0] = "0"[0];
		chartable[1] = "1"[0];
		chartable[2] = "2"[0];
		chartable[3] = "3"[0];
		chartable[4] = "4"[0];
		chartable[5] = "5"[0];
		chartable[6] = "6"[0];
		chartable[7] = "7"[0];
		chartable[8] = "8"[0];
		chartable[9] = "9"[0];
		chartable[10] = "a"[0];
		chartable[11] = "b"[0];
		chartable[12] = "c"[0];
		chartable[13] = "d"[0];
		chartable[14] = "e"[0];
		chartable[15] = "f"[0];
		chartable[16] = "g"[0];
		chartable[17] = "h"[0];
		chartable[18] = "i"[0];
		chartable[19] = "j"[0];
		chartable[20] = "k"[0];
		chartable[21] = "l"[0];
		chartable[22] = "m"[0];
		chartable[23] = "n"[0];
		chartable[24] = "o"[0];
		chartable[25] = "p"[0];
		chartable[26] = "q"[0];
		chartable[27] = "r"[0];
		chartable[28] = "s"[0];
		chartable[29] = "t"[0];
		chartable[30] = "u"[0];
		chartable[31] = "v"[0];
		chartable[32] = "w"[0];
		chartable[33] = "x"[0];
		chartable[34] = "y"[0];
		chartable[35] = "z"[0];
		chartable[36] = "="[0];
		chartable[37] = "&"[0];
		
		charrndtable[0] = "L"[0];
		charrndtable[1] = "Z"[0];
		charrndtable[2] = "K"[0];
		charrndtable[3] = "N"[0];
		charrndtable[4] = "J"[0];
		charrndtable[5] = "O"[0];
		charrndtable[6] = "I"[0];
		charrndtable[7] = "P"[0];
		charrndtable[8] = "H"[0];
		charrndtable[9] = "Q"[0];
		charrndtable[10] = "G"[0];
		charrndtable[11] = "R"[0];
		charrndtable[12] = "F"[0];
		charrndtable[13] = "S"[0];
		charrndtable[14] = "E"[0];
		charrndtable[15] = "T"[0];
		charrndtable[16] = "D"[0];
		charrndtable[17] = "U"[0];
		charrndtable[18] = "C"[0];
		charrndtable[19] = "V"[0];
		charrndtable[20] = "z"[0];
		charrndtable[21] = "z"[0];
		charrndtable[22] = "y"[0];
		charrndtable[23] = "y"[0];
		charrndtable[24] = "x"[0];
		charrndtable[25] = "x"[0];
		charrndtable[26] = "w"[0];
		charrndtable[27] = "w"[0];
		charrndtable[28] = "0"[0];
		charrndtable[29] = "v"[0];
		charrndtable[30] = "1"[0];
		charrndtable[31] = "u"[0];
		charrndtable[32] = "2"[0];
		charrndtable[33] = "t"[0];
		charrndtable[34] = "3"[0];
		charrndtable[35] = "s"[0];
		charrndtable[36] = "4"[0];
		charrndtable[37] = "r"[0];
		charrndtable[38] = "5"[0];
		charrndtable[39] = "q"[0];
		charrndtable[40] = "6"[0];
		charrndtable[41] = "p"[0];
		charrndtable[42] = "7"[0];
		charrndtable[43] = "o"[0];
		charrndtable[44] = "8"[0];
		charrndtable[45] = "n"[0];
		charrndtable[46] = "9"[0];
		charrndtable[47] = "m"[0];
		charrndtable[48] = "l"[0];
		// Odd slots 49 to 71 stay '\0', so getrndchar falls back to the even slot for values 24 to
		// 35.
		charrndtable[50] = "k"[0];
		charrndtable[52] = "j"[0];
		charrndtable[54] = "i"[0];
		charrndtable[56] = "h"[0];
		charrndtable[58] = "g"[0];
		charrndtable[60] = "f"[0];
		charrndtable[62] = "e"[0];
		charrndtable[64] = "d"[0];
		charrndtable[66] = "c"[0];
		charrndtable[68] = "b"[0];
		charrndtable[70] = "a"[0];
		charrndtable[72] = "B"[0];
		charrndtable[73] = "B"[0];
		charrndtable[74] = "A"[0];
		charrndtable[75] = "A"[0];
	}
	
	/// <summary>
	/// Unity's integer Random.Range excludes its upper bound, so adding 1 makes endnumber
	/// reachable.
	/// </summary>
	public virtual float  RandomRange(int beginnumber , int endnumber){
		return UnityEngine.Random.Range(beginnumber,endnumber+1);
	}

	/// <summary>
	/// Turns every lowercase letter in the range back to '0', reversing set0torndaz; a range past
	/// the end of the string leaves it unchanged.
	/// </summary>
	public static string  setrndazto0(string checkstr , int beginpos , int checklen)
	{
		char[] tmpchararray = checkstr.ToCharArray();		
		int i = 0;
		if(checkstr.Length >= (beginpos + checklen))
		{
			for(i=beginpos;i<(beginpos + checklen);i++)
			{
				if((short)tmpchararray[i] >= "a"[0] && (short)tmpchararray[i] <= "z"[0])tmpchararray[i] = "0"[0];
			}
		}
		return new String(tmpchararray);
	}
	
	/// <summary>
	/// The char bounds convert to the integer overload, which excludes its maximum, so each '0'
	/// becomes a letter from 'a' to 'y'.
	/// </summary>
	public static string  set0torndaz(string checkstr , int beginpos , int checklen)
	{
		char[] tmpchararray = checkstr.ToCharArray();
		int i = 0;
		for(i=beginpos;i<(beginpos + checklen);i++)
		{
			if((short)tmpchararray[i] == "0"[0])tmpchararray[i] = (char)UnityEngine.Random.Range("a"[0],"z"[0]);
		}
		return new String(tmpchararray);
	}
	
	/// <summary>
	/// Replaces each character in the range with one of its table substitutes; characters
	/// getcharvalue does not recognize stay as they are.
	/// </summary>
	public static string  settocharrndtable(string checkstr , int beginpos , int checklen)
	{
		char[] tmpchararray = checkstr.ToCharArray();
		int i = 0;
		for(i=beginpos;i<(beginpos + checklen);i++)
		{
			tmpchararray[i] = getrndchar((char)(short)tmpchararray[i]);
		}
		string changestr = new String(tmpchararray);
		Debug.Log("settocharrndtable:"+changestr);
		return changestr;
	}
	
	/// <summary>
	/// Reverses settocharrndtable by finding the first table slot holding the character; characters
	/// found in no slot stay as they are.
	/// </summary>
	public static string  resettocharrndtable(string checkstr , int beginpos , int checklen)
	{
		char[] tmpchararray = checkstr.ToCharArray();	
		int i = 0,j = 0;
		for(i=beginpos;i<(beginpos + checklen);i++)
		{
			for(j=0;j<80;j++)
			{
				if(charrndtable[j] != 0 && (short)charrndtable[j] == (short)tmpchararray[i])
				{
					tmpchararray[i] = (char)(short)chartable[j/2];
					break;
				}
			}
		}
		return new String(tmpchararray);
	}
	
	/// <summary>
	/// Swaps characters 0 and 1, 2 and 3 and so on; an odd last character stays put, so running it
	/// twice restores the input.
	/// </summary>
	public static string  changecharpos(string checkstr , int beginpos , int checklen)
	{
		char[] tmpchararray = checkstr.ToCharArray();	
		int i = 0;
		char tmpchar;
		for(i=beginpos;i<(beginpos + checklen);i=i+2)
		{
			tmpchar = (char)(short)tmpchararray[i];
			if((i+1) < (beginpos + checklen))
			{
				tmpchararray[i] = (char)(short)tmpchararray[i+1];
				tmpchararray[i+1] = (char)tmpchar;
			}
		}
		return new String(tmpchararray);
	}
	
	/// <summary>
	/// Gives the 0-37 value of a digit, lowercase letter, '=' or '&amp;', for example 'c' (99)
	/// gives 99 - 97 + 10 = 12; any other character returns its own code.
	/// </summary>
	public static int  getcharvalue(char c){
		int i=c;
		if(i>=97 && i<123){
					//a~z
					i = i - 97;
					i = i + 10;
				}else if(i>=48 && i<58){
					//0~9
					i = i - 48;
				}else if(i == ("="[0])){
					i = 36;
				}else if(i == ("&"[0])){
					i = 37;
				}
		return i;
	}

	/// <summary>
	/// Picks slot 2v or 2v+1 at random for value v, so the same input can encode differently each
	/// time; for 'c', v is 12 and the slot is 24 or 25.
	/// </summary>
	public static char  getrndchar(char c)
	{
		int rnd = UnityEngine.Random.Range(0,99);
		if(rnd<50)rnd = 0;
		else rnd = 1;
		int i = getcharvalue(c);

		int tmpvalue ;
			// An unchanged value means getcharvalue did not recognize the character, so it passes
			// through.
			if(i==c)tmpvalue = (char)c;
			else if(rnd == 0 || (short)charrndtable[i*2+1] == 0)tmpvalue = (char)(short)charrndtable[i*2+0];
			else tmpvalue = (char)(short)charrndtable[i*2+1];			
			return (char)tmpvalue;
	}
	
	/// <summary>
	/// Returns 1 for an ASCII letter or digit and 0 for anything else.
	/// </summary>
	public static int  isenornumchar(int checkchar){
		int c = 0;
		if(checkchar >= 97 && checkchar < 123 )c = c+1;
		else if(checkchar >= 65 && checkchar < 91 )c = c+1;
		else if(checkchar >= 48 && checkchar < 58)c = c+1;
		return c;
	}
	
	/// <summary>
	/// Returns "error:no parser" for null or empty input, an empty string when the checksum does
	/// not match, and otherwise the message with counter and checksum removed, setting decodesendid
	/// to the counter.
	/// </summary>
	public static string  decodestr(string sendstr)
	{
		int i = 0;
		int j = 0;
		if(sendstr==null || sendstr.Length==0)
		{
			return "error:no parser";
		}
		int tmpcharvalue = sendstr[0];
		Debug.Log("decodestr charvalue:"+tmpcharvalue+",sendstr:"+sendstr+",0:"+sendstr[0]+",1:"+sendstr[1]);	
		for(i=0;i<sendstr.Length;i++)
		{
			tmpcharvalue = sendstr[i];
			// Leading characters that are not ASCII letters or digits are dropped before decoding.
			if(isenornumchar(tmpcharvalue)==0)j++;
			else break;
		}
		if(j>0)
		{
			sendstr = sendstr.Substring(j , sendstr.Length - j);
		}
		
		string transstr = "";
		// The "str=" tail was appended after scrambling, so it is cut off here and added back
		// unchanged to the result.
		int tmpidx = sendstr.IndexOf("str=");
		if(tmpidx >= 0)
		{
			transstr = sendstr.Substring( tmpidx , sendstr.Length - tmpidx);//str=
			sendstr = sendstr.Substring(0 , tmpidx);
		}
		
		// Undoes the encodestr steps in reverse order: pair swap, table substitution, then letters
		// back to zeros in the three digit fields.
		string sendstr1 = changecharpos(sendstr , 0 , sendstr.Length);
		if(sendstr1 != null)
		{
			Debug.Log("step5str:"+sendstr1);
			sendstr1 = resettocharrndtable(sendstr1 , 0 , sendstr1.Length);
			sendstr1 = setrndazto0(sendstr1,1,5);		
			sendstr1 = setrndazto0(sendstr1,8,4);
			sendstr1 = setrndazto0(sendstr1,13,4);
			// Layout: char 0, counter digits 1-5, chars 6-7, counter digits 8-11, char 12,
			// checksum 13-16, rest from 17, so at least 17 characters are needed.
			string digstrp0 = ""+sendstr1.Substring(1 , 5)+sendstr1.Substring(8 , 4);
			string digstrp1 = ""+sendstr1.Substring(13,4);
			string realstr = ""+sendstr1.Substring(0,1)+sendstr1.Substring(6,2)+sendstr1.Substring(12,1)+sendstr1.Substring(17,sendstr1.Length-17)+transstr;
			// Rebuilds the text encodestr summed before it inserted the checksum, so both sides
			// compute over the same characters.
			string calcpremd5str = ""+sendstr1.Substring(0,13)+sendstr1.Substring(17,sendstr1.Length-17);
			Debug.Log("id0str:"+digstrp0+",id1str:"+digstrp1+",realstr:"+realstr+",step1str:"+calcpremd5str);
			int safecode=0;
			int safecode2=1;
			for(i=0;i<calcpremd5str.Length;i++)
			{
				tmpcharvalue = getcharvalue(calcpremd5str[i]);
				safecode = safecode+tmpcharvalue;
				// Sum of all character values mod 100 gives the low two digits; a running product
				// of nonzero even-position values kept under 100 gives the high two, for example
				// "ab" gives 21 + 10*100 = 1021.
				if(tmpcharvalue>0 && (i%2) == 0 )
				{
					safecode2 = safecode2*tmpcharvalue;
					if(safecode2%100 >0)safecode2 = safecode2%100;
					else if(safecode2/100 >0)safecode2 = safecode2/100;
				}
			}
			safecode = safecode%100;
			safecode2 = safecode2%100;
			safecode = safecode+(safecode2 *100);
			safecode = safecode % 10000;
			int recvsafecode = 0;
			int.TryParse(digstrp1,out recvsafecode);
			Debug.Log("safecode:"+recvsafecode+",step1strsafecode:"+safecode );			
			decodesafecode[0] = safecode;
			decodesafecode[1] = recvsafecode;
			// Only a matching checksum yields a result and updates decodesendid.
			if(safecode == recvsafecode)
			{
				decodesendid = 0;
				int.TryParse(digstrp0,out decodesendid);			
				return realstr;
			}
		}                
		return "";
	}
	
	
	/// <summary>
	/// Lowercases the input, which needs at least three characters before any "str=" part, and
	/// returns the scrambled form with the tail appended.
	/// </summary>
	public static string  encodestr(string sendstr , int sendcount)
	{
		int i = 0;
		string transstr = "";
		sendstr = ""+sendstr.ToLower();
		int tmpidx = sendstr.IndexOf("str=");
		lastsendcount = sendcount;
		if(lastsendcount > 0)Debug.Log("!!!!lastsendcount:"+lastsendcount+","+sendstr);
		// The text after "str=" is converted from the default encoding to UTF-8 and kept outside
		// the checksum and scrambling.
		if(tmpidx >= 0)
		{
			transstr = sendstr.Substring( tmpidx , sendstr.Length - tmpidx);//str=
			sendstr = sendstr.Substring(0 , tmpidx);
			string transstr1 = transstr.Substring(4 ,transstr.Length-4);
			byte[] data = System.Text.Encoding.Default.GetBytes(transstr1);
			byte[] dataConverted = System.Text.Encoding.Convert(System.Text.Encoding.Default, System.Text.Encoding.GetEncoding("UTF-8"), data);
			string recdataStr = System.Text.Encoding.UTF8.GetString(dataConverted, 0, dataConverted.Length);
			transstr = "str=" + recdataStr;
		}
		
		int sendkeyid = sendcount;
		string sendcountstr1 = ""+sendkeyid;
		// The counter is zero-padded to nine digits, so 42 becomes "000000042", split into "00000"
		// and "0042".
		sendcountstr1 = String.Format("{0:000000000}" , sendkeyid);

		// The counter digits go after input character 0 and after characters 1-2, leaving input
		// character 3 at position 12.
		string sendstr1 = ""+sendstr[0]+sendcountstr1.Substring(0,5) + sendstr[1]+sendstr[2]+sendcountstr1.Substring(5,4)+sendstr.Substring(3,sendstr.Length-3);
		int safecode=0;
		int safecode2=1;
		int tmpcharvalue ;
		for(i=0;i<sendstr1.Length;i++)
		{
			tmpcharvalue = getcharvalue(sendstr1[i]);
			safecode = safecode+tmpcharvalue;
			if(tmpcharvalue>0 && (i%2) == 0 )
			{
				safecode2 = safecode2*tmpcharvalue;
				if(safecode2%100 >0)safecode2 = safecode2%100;
				else if(safecode2/100 >0)safecode2 = safecode2/100;
			}
		}
		safecode = safecode%100;
		safecode2 = safecode2%100;
		safecode = safecode+(safecode2 *100);
		// Unlike decodestr, no final mod 10000 is applied here; the sum part is below 100 and the
		// product part below 10000.
		encodesafecode = safecode;
		string safecodestr1 = String.Format("{0:0000}" , safecode);
		// The four-digit checksum is inserted at position 13, shifting the rest of the input to
		// start at 17.
		string sendstr2 = ""+sendstr1.Substring(0,13)+safecodestr1+ sendstr1.Substring(13,sendstr1.Length-13);
		// Zero digits in the counter and checksum fields become random letters before
		// substitution, so they read back as '0' on decoding.
		sendstr2 = set0torndaz(sendstr2 , 1 , 5);
		sendstr2 = set0torndaz(sendstr2 , 8 , 4);
		sendstr2 = set0torndaz(sendstr2 , 13 , 4);
		sendstr2 = settocharrndtable(sendstr2 , 0 , sendstr2.Length);
		sendstr2 = changecharpos(sendstr2 , 0 , sendstr2.Length);
		sendstr2 = sendstr2+transstr;
		
		return sendstr2;
	}

	/// <summary>
	/// Produces Base64 of the UTF-8 bytes, prefixed with an eight-character header and then pair
	/// swapped as a whole.
	/// </summary>
	public static string  encodebase64str(string decodestr)
	{
		int i=0;
		byte[] encode = System.Text.Encoding.UTF8.GetBytes(decodestr);
		string encodedText = Convert.ToBase64String(encode);
		Debug.Log("encodedText:"+encodedText);
		char[] encchararray = encodedText.ToCharArray();
		int headnum0 = 0;
		int headnum1 = 0;
		// Sums character codes at even and at odd positions separately, each kept as four digits
		// mod 10000.
		for(i=0;i<encchararray.Length;i=i+2)
		{
			int tmpvalue = (short)encchararray[i];
			headnum0 += tmpvalue;
			if((i+1) < encchararray.Length)
			{
				tmpvalue = (short)encchararray[i+1];
				headnum1 += tmpvalue;
			}
		}
		headnum0 = headnum0%10000;
		headnum1 = headnum1%10000;
		Debug.Log("safecode0:"+headnum0+",safecode1:"+headnum1);		
		string headstr = ""+String.Format("{0:0000}" , headnum0)+""+String.Format("{0:0000}" , headnum1);		
		// Only the header digits go through the substitution table; the Base64 text is left as is.
		string headstr2 = settocharrndtable(headstr , 0 , headstr.Length);
		Debug.Log("headstr:"+headstr+",headstr2:"+headstr2);
		encodedText = ""+headstr2+encodedText;
		Debug.Log("encodedText:"+encodedText);
		
		encchararray = encodedText.ToCharArray();
		// Swaps adjacent pairs over header and payload together, like changecharpos.
		for(i=0;i<encchararray.Length;i=i+2)
		{
			if((i+1) < encchararray.Length)
			{
				char tmpchar = (char)(short)encchararray[i+1];
				encchararray[i+1] = (char)(short)encchararray[i];
				encchararray[i] = (char)tmpchar;
			}
		}
		return new String(encchararray);
	}
	
	
	/// <summary>
	/// Returns "nodata" for input shorter than nine characters or when the header sums do not match
	/// the payload.
	/// </summary>
	public static string  decodebase64str(string encodestr)
	{
		if(encodestr.Length < 9)return "nodata";
		
		int i = 0;
		int tmpvalue = 0;		
		char[] encchararray = encodestr.ToCharArray();		
		int encchararraylen = encchararray.Length;	
		// Undoes the whole-string pair swap, giving header then Base64 text in encchararray.
		for(i=0;i<encchararraylen;i=i+2)
		{
			if((i+1) < encchararraylen)
			{
				tmpvalue = (short)encchararray[i+1];
				encchararray[i+1] = (char)(short)encchararray[i];
				encchararray[i] = (char)tmpvalue;
			}
		}
		// Because the header is eight characters long, an even count, swapping pairs in the tail
		// alone gives the same Base64 text as the whole-string swap.
		string encodedData = encodestr.Substring(8,encodestr.Length-8);
		char[] encodechararray = encodedData.ToCharArray();		
		int encodechararraylen = encodechararray.Length;	
		for(i=0;i<encodechararraylen;i=i+2)
		{
			if((i+1) < encodechararraylen)
			{
				tmpvalue = (short)encodechararray[i+1];
				encodechararray[i+1] = (char)(short)encodechararray[i];
				encodechararray[i] = (char)tmpvalue;
			}
		}
		
		
		string headnum0str="";	
		string headnum1str="";
		int decodesafecode0=0;
		int decodesafecode1=0;
		for(i=0;i<4;i++)
		{
			// The first four characters hold the even-position sum and the next four the
			// odd-position sum.
			headnum0str = headnum0str+(char)(short)(encchararray[i]);
			headnum1str = headnum1str+(char)(short)(encchararray[i+4]);	
		}
		Debug.Log("headstr0:"+headnum0str+",headstr1:"+headnum1str+";;;");
		headnum0str = resettocharrndtable(headnum0str,0,headnum0str.Length);
		headnum1str = resettocharrndtable(headnum1str,0,headnum1str.Length);
		Debug.Log(";;;"+headnum0str+";;;"+headnum1str+";;;");
		decodesafecode0=0;
		decodesafecode1=0;
		// Positions from 8 have the same even or odd parity as in the Base64 text, so these sums
		// match the ones encodebase64str computed.
		for(i=8;i<encchararraylen;i=i+2)
		{
			tmpvalue = (short)encchararray[i];
			decodesafecode0 += tmpvalue;
			if((i+1) < encchararraylen)
			{
				tmpvalue = (short)encchararray[i+1];
				decodesafecode1 +=  tmpvalue;
			}
		}
		decodesafecode0 = decodesafecode0%10000;
		decodesafecode1 = decodesafecode1%10000;
		Debug.Log("safecode0:"+decodesafecode0+",safecode1:"+decodesafecode1+";;;");
		// Compares both sums as four-digit strings with the header read back through the tables.
		if(String.Compare(""+String.Format("{0:0000}" , decodesafecode0),headnum0str) ==0 && 
		String.Compare(""+String.Format("{0:0000}" , decodesafecode1),headnum1str) ==0)
		{
			Debug.Log("chararray2:"+encodechararray+","+encodechararray.Length);
			string encodedText2 = new String(encodechararray);
			Debug.Log("recvstr:"+encodedText2+","+encodedText2.Length);
			byte[] decbyte = Convert.FromBase64String(encodedText2);
			string recdataStr = System.Text.Encoding.UTF8.GetString(decbyte);
			return recdataStr;
		}
		
		return "nodata";
	}
}
