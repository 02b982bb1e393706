/*
 * Sends a string body to a message queue as a durable message that can go to the dead-letter
 * queue, labelled with the message name. The two-argument overloads read the queue path from
 * Configuration.AilMsMqEndpoint and throw ApplicationException when it is empty; the object
 * overload serializes its content to JSON first.
 */
using System;
using System.Messaging;
using Newtonsoft.Json;

namespace MessageManagerDataSource.Common.Client
{
    public static class MsMqClient
    {
        public static void SendMessage(String queueName, String dispatchMessage, string contentData)
        {
            using (MessageQueue queue = new MessageQueue(queueName))
            using (Message msgToSend = new Message())
            {
                // Queue and message both use the binary formatter, so readers must use
                // BinaryMessageFormatter to get the string body back.
                queue.Formatter = new BinaryMessageFormatter();

                msgToSend.UseDeadLetterQueue = true;
                msgToSend.Label = dispatchMessage;
                msgToSend.Body = contentData;
                // Recoverable makes the queue store the message on disk so it survives a restart.
                msgToSend.Recoverable = true;
                msgToSend.Formatter = new BinaryMessageFormatter();
                queue.Send(msgToSend);
            }
        }
        public static void SendMessage(String messageName, object content)
        {

            String endpoint = Configuration.AilMsMqEndpoint;
            if (String.IsNullOrEmpty(endpoint)) throw new System.ApplicationException("AilMsMqEndpoint is not set");

            String contentData = JsonConvert.SerializeObject(content);
            SendMessage(endpoint, messageName, contentData);

        }
        public static void SendMessage(String messageName, String content)
        {

            String endpoint = Configuration.AilMsMqEndpoint;
            if (String.IsNullOrEmpty(endpoint)) throw new System.ApplicationException("AilMsMqEndpoint is not set");

            SendMessage(endpoint, messageName, content );

        }
    }
}
