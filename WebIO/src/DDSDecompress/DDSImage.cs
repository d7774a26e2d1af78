/*
 * Decodes DXT5 (BC3) compressed texture data into an RGBA byte buffer with four bytes per pixel.
 * UncompressDXT5 walks the image in 4x4 pixel blocks and hands each 16-byte block to
 * DecompressBlockDXT5. That method decodes the block's alpha and color endpoints and writes the
 * block's pixels into the shared output buffer.
 */
using UnityEngine;

namespace DDSDecompress
{
	public class DDSImage
	{
		#region DXT5 decompression
		
		// Provide the DXT5 uncompression using the provided data
		// as input and the returned RGBA buffer as output. 
		public static byte[] UncompressDXT5(byte[] data, int w, int h)
	    {			
	        byte[] raw = new byte[w * h * 4];
			
	        // Partial blocks are rounded up, so w = 10 gives 3 blocks across.
	        int blockCountX = (w + 3)/4;
	        int blockCountY = (h + 3)/4;
			int blockWidth = (w < 4) ? w : 4;
			int blockHeight = (h < 4) ? w : 4;
			
			for (int y = 0; y < blockCountY; ++y)
			{
			   for (int x = 0; x < blockCountX; ++x)
			   {
				    // Blocks are stored row by row at 16 bytes each; with blockCountX = 3, block
				    // (x=2, y=1) starts at 16 * 5 = 80.
				    int blockOffset = 16 * (x + y  * blockCountX);
					DecompressBlockDXT5(x * 4, y * 4, w, data, blockOffset, raw);
			   }
			}
			
	        return raw;
	    }
		
	    private static void DecompressBlockDXT5(int x, int y, int width, byte[] blockStorage, 
	                                            int blockoffset, byte[] raw)
	    {
		    // Block layout: bytes 0-1 are the alpha endpoints, 2-7 hold sixteen 3-bit alpha
		    // indices, 8-11 hold two RGB565 colors, and 12-15 hold sixteen 2-bit color indices.
		    byte alpha0 = blockStorage[blockoffset];
		    byte alpha1 = blockStorage[blockoffset + 1];
			
			int alphaMaskOffset = blockoffset + 2;
			
			uint alphaIndices0 = blockStorage[alphaMaskOffset + 2];
			uint alphaIndices1 = blockStorage[alphaMaskOffset + 3];
			uint alphaIndices2 = blockStorage[alphaMaskOffset + 4];
			uint alphaIndices3 = blockStorage[alphaMaskOffset + 5];
					
			// These are bits 16-47 of the 48-bit alpha index field; alphaCode below holds bits
			// 0-15.
			uint alphaIndices = (uint)(alphaIndices0 | (alphaIndices1 << 8) | (alphaIndices2 << 16) | (alphaIndices3 << 24));
			
			ushort alphaCodes0 = blockStorage[alphaMaskOffset];
			ushort alphaCodes1 = blockStorage[alphaMaskOffset + 1];
			
			ushort alphaCode = (ushort)(alphaCodes0 | (alphaCodes1 << 8));
						
			ushort colors0 = blockStorage[blockoffset + 8];
			ushort colors1 = blockStorage[blockoffset + 9];
			
			ushort color0 = (ushort)(colors0 | (colors1 << 8));
			
			ushort colors0_2 = blockStorage[blockoffset + 10];
			ushort colors1_2 = blockStorage[blockoffset + 11];
			
			ushort color1 = (ushort)(colors0_2 | (colors1_2 << 8));
			
			uint colors0_3 = blockStorage[blockoffset + 12];
			uint colors1_3 = blockStorage[blockoffset + 13];
			uint colors2 = blockStorage[blockoffset + 14];
			uint colors3 = blockStorage[blockoffset + 15];
			
			uint code = (uint)(colors0_3 | (colors1_3 << 8) | (colors2 << 16) | (colors3 << 24));

			// Decode the codes.
			int r0 = (color0 >> 11) * 255 + 16;
			// Scales 5-bit channels to 0-255 (6-bit for green) with rounding: a red of 31 gives
			// 7921, then (247 + 7921) / 32 = 255, while 0 gives 0.
			byte r_0 = (byte)((r0 / 32 + r0) / 32);
			r0 = ((color0 & 0x07E0) >> 5) * 255 + 32;
			byte g_0 = (byte)((r0/64 + r0) / 64);
			r0 = (color0 & 0x001F) * 255 + 16;
			byte b_0 = (byte)((r0/32 + r0) / 32);
			r0 = (color1 >> 11) * 255 + 16;
			byte r_1 = (byte)((r0/32 + r0) / 32);
			r0 = ((color1 & 0x07E0) >> 5) * 255 + 32;
			byte g_1 = (byte)((r0/64 + r0) / 64);
			r0 = (color1 & 0x001F) * 255 + 16;
			byte b_1 = (byte)((r0/32 + r0) / 32);

			// Generate output.
			for (int j = 0; j < 4; ++j)
			{
			    for(int i = 0; i < 4; ++i)
			    {
					// extract alpha index
					int aValue;
					// Each pixel's 3-bit alpha index starts at bit 3 * pixel. Positions up to 12
					// lie in alphaCode, 15 spans bit 15 of alphaCode and bits 0-1 of alphaIndices,
					// and 18 to 45 lie in alphaIndices; for example, pixel 6 at bit 18 reads
					// alphaIndices >> 2.
					int alphaCodeIndex = 3 * (4 * j + i);

					if (alphaCodeIndex <= 12)
						aValue = (alphaCode >> alphaCodeIndex) & 0x07;
					else if (alphaCodeIndex == 15)
						aValue = (int)((alphaCode >> 15) | ((alphaIndices << 1) & 0x06));
					else // alphaCodeIndex >= 18 && alphaCodeIndex <= 45
						aValue = (int)((alphaIndices >> (alphaCodeIndex - 16)) & 0x07);

					byte finalAlpha;
					if( aValue == 0 ) {
						finalAlpha = alpha0;
					}
					else if( aValue == 1 ) {
						finalAlpha = alpha1;
					}
					else {
						// With alpha0 > alpha1, indices 2-7 give six interpolated steps, e.g.
						// index 2 = (6 * alpha0 + alpha1) / 7. Otherwise indices 2-5 give four
						// steps over fifths, and 6 and 7 mean alpha 0 and 255.
						if( alpha0 > alpha1 ) {
							finalAlpha = (byte)(((8-aValue)*alpha0 + (aValue-1)*alpha1)/7);
						}
						else {
							if( aValue == 6 )
								finalAlpha = 0;
							else if( aValue == 7 )
								finalAlpha = 255;
							else finalAlpha = (byte)(((6-aValue)*alpha0 + (aValue-1)*alpha1)/5);
						}
					}
					
					// extract 4x4 bit color code
					byte colorCodeIndex = (byte)((code >> (2 * (4 * j + i))) & 0x03);
					
					// Write color + alpha to raw image
					
					if(x + i < width && 4 * ((y + j) * width + (x + i)) < raw.Length) {
						// Rows past the image height fall outside the buffer and are skipped.
						int imageOffset = 4 * ((y + j) * width + (x + i));
						
						// Codes 0 and 1 are the endpoints; 2 and 3 blend them two-to-one and
						// one-to-two, so r_0 = 255 and r_1 = 0 give 170 and 85.
						switch(colorCodeIndex)
						{
							case 0:
							raw[imageOffset] = r_0;
							raw[imageOffset + 1] = g_0;
							raw[imageOffset + 2] = b_0;
							raw[imageOffset + 3] = finalAlpha;
							break;
							
							case 1:
							raw[imageOffset] = r_1;
							raw[imageOffset + 1] = g_1;
							raw[imageOffset + 2] = b_1;
							raw[imageOffset + 3] = finalAlpha;
							break;
							
							case 2:
							raw[imageOffset] = (byte)((2 * r_0 + r_1) / 3);
							raw[imageOffset + 1] = (byte)((2 * g_0 + g_1) / 3);
							raw[imageOffset + 2] = (byte)((2 * b_0 + b_1) / 3);
							raw[imageOffset + 3] = finalAlpha;
							break;
							
							case 3:
							raw[imageOffset] = (byte)((r_0 + 2 * r_1) / 3);
							raw[imageOffset + 1] = (byte)((g_0 + 2 * g_1) / 3);
							raw[imageOffset + 2] = (byte)((b_0 + 2 * b_1) / 3);
							raw[imageOffset + 3] = finalAlpha;
							break;
						}
					}
			    }
			}
	    }
		
		#endregion
	}
}
