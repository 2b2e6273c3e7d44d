// Stand-in for the third-party JPGEncoder script (a JPEG encoder for textures): hands on to the engine stand-in's
// Texture2D.EncodeToJPG, which SixLabors.ImageSharp does; the encoding is done at once.
using UnityEngine;

public class JPGEncoder
{
    readonly byte[] bytes;

    public JPGEncoder(Texture2D texture, float quality)
    {
        bytes = texture.EncodeToJPG((int)quality);
    }

    public bool isDone { get { return true; } }

    public byte[] GetBytes() { return bytes; }
}
