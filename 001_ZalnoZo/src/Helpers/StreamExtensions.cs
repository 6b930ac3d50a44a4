using System;
using System.IO;

namespace ZalnoZo.Helpers
{
    /// <summary>
    /// Erweitert die Class Stream Um Quasi-Einführungs-Methoden
    /// </summary>
    public static class StreamExtensions
    {
        /// <summary>
        /// Erweitert die Class Stream Um Quasi-Einführungs-Methoden
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="array"></param>
        public static void Insert(this Stream stream, byte[] array)
        {
            if (stream == null)
                throw new ArgumentNullException("writer");
            if (array == null)
                throw new ArgumentNullException("array");
            // Inserting means reading ahead and writing back over the same stream, so all three
            // abilities are required.
            if (!stream.CanRead || !stream.CanWrite || !stream.CanSeek)
                throw new ArgumentException("writer");

            // 1) Ermittle Positionen        	
            long originalPosition = stream.Position;
            long readingPosition = originalPosition;
            long writingPosition = originalPosition;

            // 2) Lade die alte Datei & Füge in den Buffer aussen neues Array ein

            int length = array.Length;
            // The buffer starts at 4096 bytes and doubles until it can hold the whole array. For
            // example, a 5000-byte array gives 8192.
            int B_SIZE = 0x1000;
            while (B_SIZE < length) B_SIZE <<= 1; // at least length bytes will be inserted

            // double buffering technique
            // read one block from reader while writing one into writer
            int i = 1;
            int[] bytesRead = { 0, 0 };
            byte[][] buffers = { new byte[B_SIZE], new byte[B_SIZE] };

            // Doppel Buffer CopyTo-Methode wird auf das Buffer[1] abgearbeitet, als erstes wird das neue Array als Buffer[1] eingetragen
            Array.Copy(array, buffers[1 - i], array.Length);
            // The inserted bytes are written first. Each block read is written one round later, so
            // writing stays one buffer behind reading and never overwrites bytes not yet read.
            bytesRead[1 - i] = array.Length; // just length first valid read for this buffer
            // now loop a read-write operation until all data has been read

            bool done;
            // Each round reads the next block into one buffer, then writes the other buffer. The
            // loop ends when a read returns no bytes.
            do
            {
                // 2.1 read one chunk in free buffer
                bytesRead[i] = ReadBlock(stream, ref readingPosition, buffers[i], out done);
                i = 1 - i; // swap buffers

                // 2.2 write one block from the other
                WriteBlock(stream, ref writingPosition, buffers[i], bytesRead[i]);

            } while (!done);

            // write last used buffer
            i = 1 - i;
            // Writes the block still held after the final read, which is what lengthens the stream
            // by the array size.
            WriteBlock(stream, ref writingPosition, buffers[i], bytesRead[i]);

            // neuen Cursor setzen &
            stream.Position = originalPosition + length;
        }

        /// <summary>
        /// Schreibt einen Block von einem Buffer in den anderen.
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="writingPosition"></param>
        /// <param name="buffer"></param>
        /// <param name="length"></param>
        private static void WriteBlock(Stream stream, ref long writingPosition, byte[] buffer, int length)
        {
            stream.Position = writingPosition;
            stream.Write(buffer, 0, length);
            writingPosition = writingPosition + length;
        }

        /// <summary>
        /// Liest einen Block
        /// </summary>
        /// <param name="stream"></param>
        /// <param name="readingPosition"></param>
        /// <param name="buffer"></param>
        /// <param name="done"></param>
        /// <returns></returns>
        private static int ReadBlock(Stream stream, ref long readingPosition, byte[] buffer, out bool done)
        {
            // Reads and writes share one position, so it is set again before each access.
            stream.Position = readingPosition;

            // read as many bytes as possible into the buffer
            int totalBytesRead = 0;
            int bytesRead;
            do
            {
                bytesRead = stream.Read(buffer, totalBytesRead, buffer.Length - totalBytesRead);
                totalBytesRead += bytesRead;
                readingPosition = readingPosition + bytesRead;
            } while (bytesRead > 0 && totalBytesRead < buffer.Length);

            // Done only when the last Read returned 0. A full buffer leaves done false, and the
            // next round reads on.
            done = bytesRead == 0;
            return totalBytesRead;
        }
    }
}
