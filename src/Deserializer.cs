/*
 * Reads a score list from a binary file laid out as an Int32 count followed by that many
 * length-prefixed strings, each paired with an Int32, which is the layout Serializer writes.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class Deserializer {
	
	public Deserializer(){}
	
	public List<KeyValuePair<string, int>> Deserialize(string fileName){
		Stream stream = new FileStream(fileName, FileMode.Open);
		List<KeyValuePair<string, int>> list = new List<KeyValuePair<string, int>>();
		try{
			BinaryReader reader = new BinaryReader(stream);
			int count = reader.ReadInt32();
			for(int i = 0; i < count; ++i){
				string key = reader.ReadString();
				int value = reader.ReadInt32();
				list.Add(new KeyValuePair<string, int>(key, value));
			}
		} finally {
			stream.Close();
		}
		return list;
	}
}
