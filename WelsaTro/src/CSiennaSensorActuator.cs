/*
 * Base for combined sensor/actuator units. Every override here throws NotImplementedException, so
 * each concrete unit must supply its own Update, UpdateState, sibling list, status, hardware type
 * and owner.
 */
using System;
using System.Collections;

namespace WelsaTro
{
	/// <summary>
	/// Summary description for CSiennaSensorActuator.
	/// </summary>
	public class CSiennaSensorActuator: CSiennaDevice
	{
		public CSiennaSensorActuator()
		{
		}

		private void Init()
		{
		}
		public override void Update( bool updateState)
		{
			throw new NotImplementedException();
		}
		/// <summary>
		/// Introduced as virtual here so subclasses can override it.
		/// </summary>
		public virtual void UpdateState(Byte cmnd)
		{
			throw new NotImplementedException();
		}
		public  override ArrayList GetSiblingDevices()
		{
			throw new NotImplementedException();
		}
		
		
		public override String GetDeviceStatus()
		{
			throw new NotImplementedException();
		}
	
		public override String GetHwType()
		{
			throw new NotImplementedException();
		}


		public override CSiennaDevice GetOwner()
		{
			throw new NotImplementedException();
		} 

	}
}
