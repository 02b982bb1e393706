/*
 * Saves and loads objects of type T as JSON, XML or binary files, and converts between JSON
 * strings and objects. Each method opens and closes its own file, so calls share no state and can
 * run in any order, but a file must be read back with the same format that wrote it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Newtonsoft.Json;

namespace MessageManagerDataSource.Common
{
    public static class Serializer<T>
    {

        /// <summary>
        /// File.CreateText creates or overwrites the file, and Json.NET writes it with default
        /// settings.
        /// </summary>
        public static void SerializeAsJson(string targetFilename, T sourceObject)
        {
            JsonSerializer serializer = new JsonSerializer();
            TextWriter writer = File.CreateText(targetFilename);
            try
            {
                serializer.Serialize(writer, sourceObject);
            }
            finally
            {
                writer.Close();
            }
        }

        /// <summary>
        /// Only sourceObject's runtime type is used, to choose the target type, so it must not be
        /// null; the result must be castable to T or an InvalidCastException is thrown.
        /// </summary>
        public static object ToObjectFromJson(string source, object sourceObject)
        {
            return (T)JsonConvert.DeserializeObject(source, sourceObject.GetType());

        }

        public static string ToJsonFromObject(object sourceObject)
        {
            return JsonConvert.SerializeObject(sourceObject);
        }

        /// <summary>
        /// Reads the whole file into a string, then deserializes it as T.
        /// </summary>
        public static T DeSerializeAsJson(string sourceFilename)
        {
            string source = File.ReadAllText(sourceFilename);
            return (T)JsonConvert.DeserializeObject(source, typeof(T));
        }

        /// <summary>
        /// The serializer is built from the object's runtime type, so a subclass instance writes
        /// its own members and root element; the object must not be null.
        /// </summary>
        public static void SerializeObjectAsXml(string filename, T objectToSerialize)
        {
            Stream stream = null;
            try
            {
                stream = File.Open(filename, FileMode.Create);
                XmlSerializer xmlSerializer = new XmlSerializer(objectToSerialize.GetType());
                xmlSerializer.Serialize(stream, objectToSerialize);
            }
            finally
            {
                if (stream != null) stream.Close();
            }
        }

        /// <summary>
        /// FileMode.Open throws if the file is absent; the finally block closes the stream even
        /// when deserializing fails.
        /// </summary>
        public static T DeSerializeObjectAsXml(string filename)
        {
            T objectToSerialize;
            Stream stream = null;
            try
            {
                stream = File.Open(filename, FileMode.Open);
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
                objectToSerialize = (T)xmlSerializer.Deserialize(stream);
             }
            finally
            {
                if (stream != null) stream.Close();
            }

            return objectToSerialize;
        }


        /// <summary>
        /// BinaryFormatter needs every type in the object graph marked [Serializable];
        /// FileMode.Create truncates any existing file.
        /// </summary>
        public static void SerializeObject(string filename, T objectToSerialize)
        {
            Stream stream = null;
            try
            {
                stream = File.Open(filename, FileMode.Create);
                BinaryFormatter bFormatter = new BinaryFormatter();
                bFormatter.Serialize(stream, objectToSerialize);
            }
            finally
            {
                if (stream!=null) stream.Close();
            }
        }

        /// <summary>
        /// Only T and the types that its fields declare, at any depth, are created from the file;
        /// any other type in it throws SerializationException.
        /// </summary>
        public static T DeSerializeObject(string filename)
        {
            T objectToSerialize;
            Stream stream = null;
            try
            {

             stream = File.Open(filename, FileMode.Open);
             BinaryFormatter bFormatter = new BinaryFormatter();
             bFormatter.Binder = new TypeBinder();
             objectToSerialize = (T)bFormatter.Deserialize(stream);
             stream.Close();
                 
            }
            finally
            {
                if (stream != null) stream.Close();
            }
             
             return objectToSerialize;
         }

        /// <summary>
        /// Binds the type names in a binary file to T and the types that its serialized fields
        /// declare; any other name is refused rather than loaded.
        /// </summary>
        private sealed class TypeBinder : SerializationBinder
        {
            private readonly HashSet<Type> _allowed = new HashSet<Type>();

            public TypeBinder()
            {
                Allow(typeof(T));
            }

            private void Allow(Type type)
            {
                if (!_allowed.Add(type)) return;
                if (type.HasElementType) Allow(type.GetElementType());
                foreach (Type argument in type.GetGenericArguments()) Allow(argument);
                for (Type t = type; t != null; t = t.BaseType)
                    foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!field.IsNotSerialized) Allow(field.FieldType);
            }

            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type = _allowed.FirstOrDefault(t => t.FullName == typeName && t.Assembly.FullName == assemblyName);
                if (type == null)
                    throw new SerializationException(string.Format("Type {0}, {1} is not expected in a {2} file.", typeName, assemblyName, typeof(T).Name));
                return type;
            }
        }
    }
}
