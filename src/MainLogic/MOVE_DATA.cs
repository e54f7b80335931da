//automatic generated, do not modify it
using System;
using System.Collections.Generic;
using CyveNex;

namespace MainLogic
{
/// <summary>
/// Holds two maps from an integer key to a PointPosition, serialized back to back, each as a 16-bit
/// count followed by every key and its position.
/// </summary>
public class MOVE_DATA:IProtoObject{
    public Dictionary<int, PointPosition> mMovePosList = new Dictionary<int, PointPosition >();     //移动key-所有位置，value-实际走到的位置
    public Dictionary<int, PointPosition> mBumpMovePosList = new Dictionary<int, PointPosition >();     //实际移动,碰撞value-实际走到的位置，碰撞返回位置、
	
	/// <summary>
	/// Builds fresh dictionaries and assigns each only after it is fully read, so references taken
	/// to the old maps are left unchanged. A repeated key overwrites: keys 4 and 4 under a count of
	/// 2 leave one entry holding the second position.
	/// </summary>
	public void Load(BufferData buffer)
	{
		UInt16 mMovePosList_size = (UInt16)buffer.GetUInt16();
		Dictionary<int, PointPosition > mMovePosList = new Dictionary<int, PointPosition >();
		for (int i = 0; i < mMovePosList_size; i++) {
			int mMovePosList_key = (int)buffer.GetInt32();
			PointPosition mMovePosList_value = new PointPosition();
			mMovePosList_value.Load(buffer);
			mMovePosList[mMovePosList_key] = mMovePosList_value;
		}
		this.mMovePosList = mMovePosList;
		UInt16 mBumpMovePosList_size = (UInt16)buffer.GetUInt16();
		Dictionary<int, PointPosition > mBumpMovePosList = new Dictionary<int, PointPosition >();
		for (int i = 0; i < mBumpMovePosList_size; i++) {
			int mBumpMovePosList_key = (int)buffer.GetInt32();
			PointPosition mBumpMovePosList_value = new PointPosition();
			mBumpMovePosList_value.Load(buffer);
			mBumpMovePosList[mBumpMovePosList_key] = mBumpMovePosList_value;
		}
		this.mBumpMovePosList = mBumpMovePosList;
	}	
	
	/// <summary>
	/// Writes entries in the dictionary's enumeration order, which Load does not depend on. The
	/// count is cast to UInt16, so in an unchecked context 65536 entries would write a count of 0
	/// and still write every entry.
	/// </summary>
	public void Dump(BufferData buffer)
	{
		Int32 mMovePosList_size = (Int32)mMovePosList.Count;
		buffer.SetValue((UInt16)mMovePosList_size);
		foreach (KeyValuePair<int, PointPosition > kvp in mMovePosList) {
			int mMovePosList_key = (int)kvp.Key;
			PointPosition  mMovePosList_value = kvp.Value;
			buffer.SetValue((int)mMovePosList_key);
			mMovePosList_value.Dump(buffer);
		}
		Int32 mBumpMovePosList_size = (Int32)mBumpMovePosList.Count;
		buffer.SetValue((UInt16)mBumpMovePosList_size);
		foreach (KeyValuePair<int, PointPosition > kvp in mBumpMovePosList) {
			int mBumpMovePosList_key = (int)kvp.Key;
			PointPosition  mBumpMovePosList_value = kvp.Value;
			buffer.SetValue((int)mBumpMovePosList_key);
			mBumpMovePosList_value.Dump(buffer);
		}
	}

	/// <summary>
	/// Produces debug text, not the wire form; each entry shows its label, key, a comma, a colon
	/// and the position's own text, for example i21:2,:{X:1,Y:5,}.
	/// </summary>
	public override string ToString()
	{
		string ret = "{";
		int mMovePosList_size = (int)mMovePosList.Count;
		ret += "mMovePosList:";
		ret += "{";
		foreach (KeyValuePair<int, PointPosition > kvp in mMovePosList) {
			int mMovePosList_key = (int)kvp.Key;
			PointPosition  mMovePosList_value = kvp.Value;
			ret += "i21:" + mMovePosList_key + ",";
			ret += ":";
			ret += mMovePosList_value.ToString();
		}
		ret += "},";
		int mBumpMovePosList_size = (int)mBumpMovePosList.Count;
		ret += "mBumpMovePosList:";
		ret += "{";
		foreach (KeyValuePair<int, PointPosition > kvp in mBumpMovePosList) {
			int mBumpMovePosList_key = (int)kvp.Key;
			PointPosition  mBumpMovePosList_value = kvp.Value;
			ret += "i25:" + mBumpMovePosList_key + ",";
			ret += ":";
			ret += mBumpMovePosList_value.ToString();
		}
		ret += "},";
		ret += "}";
		return ret;
	}
	
	public IProtoObject Clone()
	{
		return CloneFactory.Clone<MOVE_DATA>(this);
	}
}

}//MainLogic
