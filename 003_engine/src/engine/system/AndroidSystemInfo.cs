/*
 * Reports Android device details from Unity's SystemInfo. The constructor decides once whether the
 * device counts as low-end, and IsLowDevice returns that stored result.
 */
namespace engine.system
{
	using UnityEngine;

	public sealed class AndroidSystemInfo : ISystemInfo
	{
		private bool _isLowDevice;

		public AndroidSystemInfo()
		{
			SetRangeDevice();
		}

		#region ISystemInfo Members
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
			get { return string.Empty; }
		}

		public override bool IsLowDevice
		{
			get { return _isLowDevice; }
		}
		#endregion

		private void SetRangeDevice()
		{
			int cores = SystemInfo.processorCount;
			int processorFrequency = SystemInfo.processorFrequency;
			int systemMemorySize = SystemInfo.systemMemorySize;
			
			// One core is always low-end. More than four cores is never low-end.
			if (cores == 1)
			{
				_isLowDevice = true;
				return;
			}

			if (cores > 4)
			{
				_isLowDevice = false;
				return;
			}

			// Performance is low when memory is at most 1024 MB or the processor runs at 1100 MHz
			// or less; for example, 2048 MB at 1000 MHz counts as low.
			bool rangeLowPerfomance = systemMemorySize <= 1024 || (processorFrequency > 1100 ? false : true);
			// The screen is read at construction, so a 1920x1080 landscape screen counts as small
			// because its height is under 1280.
			bool rangeSmallScreenResolution = Screen.width < 720 || Screen.height < 1280;

			if (cores == 2)
			{		
				// With two cores, the device is low only when performance is low and the screen is
				// at least 720x1280.
				_isLowDevice = rangeLowPerfomance && !rangeSmallScreenResolution;
				return;
			}

			// Three or four cores: performance alone decides.
			_isLowDevice = rangeLowPerfomance;
		}
	}
}
