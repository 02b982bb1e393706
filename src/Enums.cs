/*
 * Declares read and write counter kinds, in counts and bytes, and the states a message's
 * processing can end in.
 */
using System;
using MessageManagerDataSource.Common.Collections.Threaded;

namespace MessageManagerDataSource
{
	public enum CounterTypeEnum
	{
		ReadCount,
		WriteCount,
		ReadBytes,
		WriteBytes
	}
	public enum MessageStateEnum 
	{ 
		Undefined, 
		Exception, 
		Processed, 
		RetryProcessing 
	}

}
