// Stand-in for the LZ4 decoder plug-in's stream: reads the LZ4 frames of the input and hands out the
// decoded bytes, by way of the K4os LZ4 stream decoder. The input is read up to the end of its
// frames; inputLength is taken for the call's shape only (the client passes long.MaxValue).

using System;
using System.IO;
using K4os.Compression.LZ4.Streams;

namespace Lz4
{
	public class Lz4DecoderStream : Stream
	{
		private readonly Stream m_Decoder;

		public Lz4DecoderStream(Stream input, long inputLength)
		{
			m_Decoder = LZ4Stream.Decode(input);
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			// Fills the buffer as far as the frames go, as the plug-in's Read does.
			int total = 0;
			while (total < count)
			{
				int n = m_Decoder.Read(buffer, offset + total, count - total);
				if (n <= 0)
					break;
				total += n;
			}
			return total;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				m_Decoder.Dispose();
			base.Dispose(disposing);
		}

		public override bool CanRead { get { return true; } }
		public override bool CanSeek { get { return false; } }
		public override bool CanWrite { get { return false; } }
		public override long Length { get { throw new NotSupportedException(); } }
		public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
		public override void Flush() { }
		public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
		public override void SetLength(long value) { throw new NotSupportedException(); }
		public override void Write(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
	}
}
