using System;
using System.IO;
[System.Serializable]
 public class ByteArray
{
   private MemoryStream stream;
   private BinaryWriter writer;
	public ByteArray ()
	{
        stream = new MemoryStream();
        writer = new BinaryWriter(stream);
	}
    public virtual void writeByte(byte value)
    {
        writer.Write(value);
    }
    /// <summary>
    /// Returns a copy of everything written so far.
    /// </summary>
    public virtual byte[] GetAllBytes()
    {

        byte[]   buf = new  byte[stream.Length];   //Declare a byte array with a length equal to the length of the stream
        // Moves the stream back to the start; the read leaves it at the end, so later writeByte calls append.
        stream.Position=0;//Set the current position of the stream to 0      
        stream.Read(buf, 0, buf.Length);    //Read all bytes of the stream into the byte array     
        return buf;   //Return the byte array
    }
}
