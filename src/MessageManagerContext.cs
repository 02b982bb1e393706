/*
 * Implements IMessageManager by exposing the root message folder, fetched from
 * DataSource.GetRootMessageFolder on every read rather than cached.
 */
using System.Collections.Concurrent;

using MessageManagerDataSource.Common.Interfaces;
using MessageManagerDataSource.Common.Domain;
using MessageManagerDataSource.Common.Collections.Threaded;
using BitFactory.Logging;

namespace MessageManagerDataSource
{
    public class MessageManagerContext : IMessageManager
    {
        public string RootFolder 
        {
			get { return DataSource.GetRootMessageFolder(); }
        }
	}
}
