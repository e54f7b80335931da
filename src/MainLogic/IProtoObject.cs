/*
 * Contract for objects that read from and write to a BufferData and can clone themselves.
 */
using CyveNex;

namespace MainLogic
{
	public interface IProtoObject
	{
		void Load(BufferData buffer);
		void Dump(BufferData buffer);
		IProtoObject Clone();
	}
}
