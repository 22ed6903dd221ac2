/*
 * Reports desktop details from Unity's SystemInfo and the network interfaces. UniqueDeviceId is
 * the physical address of the first interface that is up, looked up again on every read of
 * XoredMac. IsLowDevice is always false.
 */
namespace engine.system
{
	using System.Net.NetworkInformation;

	using UnityEngine;

	public sealed class DesctopSystemInfo : ISystemInfo
	{
		private string _macAdres = string.Empty;

		#region ISystemInfo Members

		public override string UniqueDeviceId
		{
			get { return this.XoredMac; }
		}
		
		public override string Version
		{
			get { return string.Empty; }
		}
		
		public override string VersionCode
		{
			get { return string.Empty; }
		}
		
		public override string ModelDeviceName
		{
			get { return string.Format("{0}:{1}", SystemInfo.deviceModel, SystemInfo.deviceName); }
		}
		
		public override string DeviceSystemName
		{
			get { return SystemInfo.operatingSystem; }
		}

		public override string SystemCoutry
		{
			get { return string.Empty; }
		}
		
		public override string XoredMac
		{
			get 
			{
				foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
				{
					if (ni.OperationalStatus == OperationalStatus.Up)
					{
						// The address stays stored in _macAdres, so when no interface is up the
						// last address found, or an empty string, is returned.
						this._macAdres = ni.GetPhysicalAddress().ToString();
						break;
					}
				}

				return this._macAdres; 
			}
		}

		public override bool IsLowDevice
		{
			get { return false; }
		}

		#endregion
	}
}
