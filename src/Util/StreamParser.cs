namespace Util
{
    /// <summary>
    /// An RPCStreamParser that can also take out a run of raw bytes, as replicated data blocks are
    /// sent.
    /// </summary>
    public class StreamParser : RPCStreamParser
    {
        public StreamParser(byte[] stream, int offset, int length)
            : base(stream, offset, length)
        {
        }

        /// <summary>
        /// Fills buffer[0..count) with the next count bytes of the stream.
        /// </summary>
        public StreamParser Out(byte[] buffer, int count)
        {
            for (int i = 0; i < count; i++)
            {
                byte b;
                Out(out b);
                buffer[i] = b;
            }
            return this;
        }
    }
}
