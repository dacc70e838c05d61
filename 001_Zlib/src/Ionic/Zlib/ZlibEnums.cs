/*
 * Enumerations for zlib compression settings: mode, strategy, flush behavior, deflate flavor,
 * block progress and stream format.
 */
namespace Ionic.Zlib
{
	internal enum BlockState
	{
		NeedMore = 0,
		BlockDone,
		FinishStarted,
		FinishDone
	}

	public enum CompressionMode
	{
		Compress = 0,
		Decompress = 1
	}

	public enum CompressionStrategy
	{
		Default = 0,
		Filtered = 1,
		HuffmanOnly = 2
	}

	internal enum DeflateFlavor
	{
		Store,
		Fast,
		Slow
	}

	public enum FlushType
	{
		None = 0,
		Partial,
		Sync,
		Full,
		Finish
	}

	internal enum ZlibStreamFlavor
	{
		/// <summary>
		/// Stream formats take explicit values from 1950 up, not from zero.
		/// </summary>
		ZLIB = 1950,
		DEFLATE = 1951,
		GZIP = 1952
	}
}
