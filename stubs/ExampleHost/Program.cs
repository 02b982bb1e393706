/*
 * Example host: stands in for the scripting host, which cannot be had here, and does its part and
 * no more. It loads the data source, prints each message the data source hands it on one line of
 * standard output, and sends each line typed on standard input to every client connected to the
 * outgoing port. "quit" or the end of input stops the data source and ends the program.
 */
using System;
using DM.Library.Domain.Interfaces;
using MessageManagerDataSource;

namespace ExampleHost
{
    public class Program : IScriptingManagerHost
    {
        public void CreateMessage(string receivedFrom, string messageType, string body)
        {
            Console.WriteLine("{0} {1} {2}", receivedFrom, messageType, body);
        }

        public static void Main(string[] args)
        {
            Program host = new Program();

            DataSource dataSource = new DataSource();
            dataSource.Initialize(host);
            dataSource.Start();

            QueueClient queueClient = new QueueClient();
            queueClient.Initialize(host);

            string line;
            while ((line = Console.ReadLine()) != null && line != "quit")
            {
                queueClient.Enqueue("ExampleHost", line, "ExampleHost");
            }

            dataSource.Stop();
        }
    }
}
