/*
 * Keeps named int, float and string values in memory and mirrors them to one binary file in the
 * game's data folder. Start opens or creates the file, writes an empty skeleton if it has no
 * bytes, then loads every section into parallel key/value arrays. Each successful save or delete
 * changes the arrays and then rewrites the whole file through AllDetaWrite. The file is a fixed
 * sequence of marker strings with typed sections in between. The same folder is used for
 * screenshots, which are written and then read back as textures.
 */
using System;
using System.IO;
using UnityEngine;

[Serializable]
public class save_load_script : MonoBehaviour
{
	/// <summary>
	/// Joined directly to file names with no separator, so a non-empty value needs its own trailing
	/// slash.
	/// </summary>
	public string deta_path;
	public string file_name;
	/// <summary>
	/// Set only after the file has been opened and read.
	/// </summary>
	public bool is_activ;

	/// <summary>
	/// The reader and the writer both wrap this one stream and share its position.
	/// </summary>
	private FileStream BinaryFile;
	private BinaryReader Reader;
	private BinaryWriter Writer;
	/// <summary>
	/// Each key array is index-aligned with the matching value array below it, so every change
	/// touches both.
	/// </summary>
	private UnityScript.Lang.Array key_int = new UnityScript.Lang.Array();
	private UnityScript.Lang.Array key_float = new UnityScript.Lang.Array();
	private UnityScript.Lang.Array key_string = new UnityScript.Lang.Array();
	private UnityScript.Lang.Array deta_int = new UnityScript.Lang.Array();
	private UnityScript.Lang.Array deta_float = new UnityScript.Lang.Array();
	private UnityScript.Lang.Array deta_string = new UnityScript.Lang.Array();
	
	public virtual void  Start ()
	{
		// OpenOrCreate makes a missing file with length zero, which the next line turns into the
		// empty skeleton.
		BinaryFile = new FileStream(Application.dataPath + "/" + deta_path + file_name, FileMode.OpenOrCreate, FileAccess.ReadWrite);
		Reader = new BinaryReader(BinaryFile);
		Writer = new BinaryWriter(BinaryFile);
		if (BinaryFile.Length == 0) NewMakeDeta();
		// Called once on startup while the arrays are still empty; ReadToArray appends, so a
		// second call would duplicate every entry.
		ReadToArray();
		is_activ = true;
	}

	public virtual void  OnDestroy ()
	{
		BinaryFile.Close();
	}

	/// <summary>
	/// Checks the int keys first, then float, then string, and returns the boxed value. If no key
	/// matches, it returns a boxed false, so callers must check the type of the result.
	/// </summary>
	public virtual object  LoadDeta(string key_name)
	{
		for (int i = 0; i < key_int.length; i++)
			if (object.Equals(key_int[i], key_name)) return deta_int[i];
		for (int i = 0; i < key_float.length; i++)
			if (object.Equals(key_float[i], key_name)) return deta_float[i];
		for (int i = 0; i < key_string.length; i++)
			if (object.Equals(key_string[i], key_name)) return deta_string[i];
			
		return false;
	}

	public virtual bool  SaveInt(string key_name, int deta_value)
	{
		// Marker names are refused because a key such as "end-of-int" would end that section early
		// when the file is read back.
		if (key_name.Length > 0 &&
			key_name != "start-of-file" &&
			key_name != "end-of-int" && key_name != "end-of-float" &&
			key_name != "end-of-string" && key_name != "end-of-file") {
			// A name may live in only one type section, so a name already used for another type
			// fails without a log message.
			foreach (object it in key_float)
				if (object.Equals(it, key_name)) return false;
			foreach (object it in key_string)
				if (object.Equals(it, key_name)) return false;

			for (int i = 0; i < key_int.length; i++)
				if (object.Equals(key_int[i], key_name)) {
					deta_int[i] = deta_value;
					AllDetaWrite();
					return true;
				}
			// New keys go to the front. Saving "hp"=5 and then "mp"=3 gives key_int ["mp","hp"],
			// and the file keeps that order.
			key_int.Unshift(key_name);
			deta_int.Unshift(deta_value);
			AllDetaWrite();
			return true;
		}
		Debug.Log("SaveInt():キーの名称が不正です！");
		return false;
	}
	
	public virtual void  DeleteInt(string key_name)
	{
		if (key_name.Length > 0 &&
			key_name != "start-of-file" &&
			key_name != "end-of-int" && key_name != "end-of-float" &&
			key_name != "end-of-string" && key_name != "end-of-file") {
			// Stops at the first match; the save methods keep each name unique within its type.
			for (int i = 0; i < key_int.length; i++) {
				if (object.Equals(key_int[i], key_name))
				{
					key_int.RemoveAt(i);
					deta_int.RemoveAt(i);
					AllDetaWrite();
					return ;
				}
			}
			Debug.Log("DeleteInt():存在しないキーの名称です！");
		}
		else Debug.Log("DeleteInt():キーの名称が不正です！");
	}
	
	public virtual bool  SaveFloat(string key_name, float deta_value)
	{
		if (key_name.Length > 0 &&
			key_name != "start-of-file" &&
			key_name != "end-of-int" && key_name != "end-of-float" &&
			key_name != "end-of-string" && key_name != "end-of-file") {
			foreach (object it in key_int)
				if (object.Equals(it, key_name)) return false;
			foreach (object it in key_string)
				if (object.Equals(it, key_name)) return false;

			for (int i = 0; i < key_float.length; i++)
				if (object.Equals(key_float[i], key_name)) {
					deta_float[i] = deta_value;
					AllDetaWrite();
					return true;
				}
			key_float.Unshift(key_name);
			deta_float.Unshift(deta_value);
			AllDetaWrite();
			return true;
		}
		Debug.Log("SaveFloat():キーの名称が不正です！");
		return false;
	}
	
	public virtual void  DeleteFloat(string key_name)
	{
		if (key_name.Length > 0 &&
			key_name != "start-of-file" &&
			key_name != "end-of-int" && key_name != "end-of-float" &&
			key_name != "end-of-string" && key_name != "end-of-file") {
			for (int i = 0; i < key_float.length; i++) {
				if (object.Equals(key_float[i], key_name))
				{
					key_float.RemoveAt(i);
					deta_float.RemoveAt(i);
					AllDetaWrite();
					return ;
				}
			}
			Debug.Log("DeleteFloat():存在しないキーの名称です！");
		}
		else Debug.Log("DeleteFloat():キーの名称が不正です！");
	}
	
	public virtual bool  SaveString(string key_name, string deta_value)
	{
		if (key_name.Length > 0 &&
			key_name != "start-of-file" &&
			key_name != "end-of-int" && key_name != "end-of-float" &&
			key_name != "end-of-string" && key_name != "end-of-file") {
			foreach (object it in key_int)
				if (object.Equals(it, key_name)) return false;
			foreach (object it in key_float)
				if (object.Equals(it, key_name)) return false;
		
			for (int i = 0; i < key_string.length; i++)
				if (object.Equals(key_string[i], key_name)) {
					deta_string[i] = deta_value;
					AllDetaWrite();
					return true;
				}
			key_string.Unshift(key_name);
			deta_string.Unshift(deta_value);
			AllDetaWrite();
			return true;
		}
		Debug.Log("SaveString():キーの名称が不正です！");
		return false;
	}
	
	public virtual void  DeleteString(string key_name)
	{
		if (key_name.Length > 0 &&
			key_name != "start-of-file" &&
			key_name != "end-of-int" && key_name != "end-of-float" &&
			key_name != "end-of-string" && key_name != "end-of-file") {
			for (int i = 0; i < key_string.length; i++) {
				if (object.Equals(key_string[i], key_name))
				{
					key_string.RemoveAt(i);
					deta_string.RemoveAt(i);
					AllDetaWrite();
					return ;
				}
			}
			Debug.Log("DeleteFloat():存在しないキーの名称です！");
		}
		else Debug.Log("DeleteFloat():キーの名称が不正です！");
	}

	/// <summary>
	/// Rebuilds the whole file from the arrays. Layout: header, int pairs, "end-of-int" with an int
	/// filler, float pairs, "end-of-float" with a float filler, string pairs, "end-of-string" with
	/// a string filler, and the closing markers.
	/// </summary>
	public virtual void  AllDetaWrite()
	{
		string key_name = null;
		string deta_value_string = null;
		int deta_value_int;
		float deta_value_float;
		// SetLength(0) also moves the stream position back to 0, so writing starts at the
		// beginning.
		BinaryFile.SetLength(0);
		Writer.Write("start-of-file");
		Writer.Write("begin");
		for (int i = 0; i < key_int.length; i++) {
			key_name = (string)key_int[i];
			// Unboxes the value, so it only works while deta_int holds boxed ints.
			deta_value_int = (int)deta_int[i];
			Writer.Write(key_name);
			Writer.Write(deta_value_int);
		}
		Writer.Write("end-of-int");
		// Each end marker is followed by a value of its section's type, so ReadToArray can read a
		// key and value pair and discard this filler.
		Writer.Write(9999);
		for (int i = 0; i < key_float.length; i++) {
			key_name = (string)key_float[i];
			deta_value_float = (float)deta_float[i];
			Writer.Write(key_name);
			Writer.Write(deta_value_float);
		}
		Writer.Write("end-of-float");
		Writer.Write(99.99f);
		for (int i = 0; i < key_string.length; i++) {
			key_name = (string)key_string[i];
			deta_value_string = (string)deta_string[i];
			Writer.Write(key_name);
			Writer.Write(deta_value_string);
		}
		Writer.Write("end-of-string");
		Writer.Write("nine");
		Writer.Write("end-of-file");
		Writer.Write("finish");
		// Pushes the buffered bytes to the stream before the method returns.
		Writer.Flush();
	}
	
	/// <summary>
	/// Clears the arrays and writes the same skeleton as AllDetaWrite with no entries.
	/// </summary>
	public virtual void  NewMakeDeta()
	{
		key_int = new UnityScript.Lang.Array();
		key_float = new UnityScript.Lang.Array();
		key_string = new UnityScript.Lang.Array();
		deta_int = new UnityScript.Lang.Array();
		deta_float = new UnityScript.Lang.Array();
		deta_string = new UnityScript.Lang.Array();
		BinaryFile.SetLength(0);
		Writer.Write("start-of-file");
		Writer.Write("begin");
		Writer.Write("end-of-int");
		Writer.Write(9999);
		Writer.Write("end-of-float");
		Writer.Write(99.99f);
		Writer.Write("end-of-string");
		Writer.Write("nine");
		Writer.Write("end-of-file");
		Writer.Write("finish");
	}

	public virtual void  ReadToArray()
	{
		// Rewinds first, because the position is at the end after NewMakeDeta or any earlier
		// write.
		BinaryFile.Seek(0, SeekOrigin.Begin);
		// If the header does not match, the method returns with the arrays left empty, and the
		// next save replaces the file.
		if (Reader.ReadString() != "start-of-file") return ;
		if (Reader.ReadString() != "begin") return ;
		
		string read_string = null;
		for (; ; ) {
			// BinaryWriter strings carry a length prefix, so each read takes exactly one written
			// string.
			read_string = Reader.ReadString();
			if (read_string == "end-of-int") {
				Reader.ReadInt32();
				break;
			}
			key_int.Add(read_string);
			deta_int.Add(Reader.ReadInt32());
		}
		
		for (; ; ) {
			read_string = Reader.ReadString();
			if (read_string == "end-of-float") {
				Reader.ReadSingle();
				break;
			}
			key_float.Add(read_string);
			deta_float.Add(Reader.ReadSingle());
		}
	
		for (; ; ) {
			read_string = Reader.ReadString();
			if (read_string == "end-of-string") {
				Reader.ReadString(); //ゴミを吐き出して終了
				break;
			}
			key_string.Add(read_string);
			deta_string.Add(Reader.ReadString());
		}
	}
	
	public virtual Texture2D SaveScreenShot(string file_name)
	{
		// Writes the capture to the same folder as the data file, then loads it back.
		Application.CaptureScreenshot(Application.dataPath + "/" + deta_path + file_name);
		return LoadScreenShot(file_name);
	}

	public virtual Texture2D LoadScreenShot(string file_name)
	{
		byte[] read_data = System.IO.File.ReadAllBytes (Application.dataPath + "/" + deta_path + file_name);
		// The 0x0 size is only a starting point; LoadImage resizes the texture to match the
		// decoded image.
		Texture2D capture_image =  new Texture2D(0, 0);
		capture_image.LoadImage (read_data);
		return capture_image;
	}
}
