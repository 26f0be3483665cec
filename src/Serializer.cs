/*
 * Writes a score list as an Int32 count, then each key as a length-prefixed string and each value
 * as an Int32, replacing any existing file.
 */
using System;
using System.IO;
using System.Collections.Generic;


public class Serializer {

	public Serializer(){}

	public void SerializeObject(List<KeyValuePair<string, int>> list, string fileName){
		Stream stream = new FileStream(fileName, FileMode.Create);
		try{
			BinaryWriter writer = new BinaryWriter(stream);
			writer.Write(list.Count);
			foreach(var entry in list){
				// Null keys are written as empty strings.
				writer.Write(entry.Key ?? string.Empty);
				writer.Write(entry.Value);
			}
			writer.Flush();
		} finally {
			stream.Close();
		}
	}
}
