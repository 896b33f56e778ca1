/*
 * Wraps one startup approval value, reading and changing its enabled state through the bytes of
 * the block, which are changed in place.
 */
namespace WinGuiV5.Utilities
{
	public class StartupSettingsWindowsEight
	{
		byte[] blockData;

		public byte[] BlockData
		{
			get => blockData;
			protected set => blockData = value;
		}

		public string Name { get; protected set; }

		public Modes Mode
		{
			get
			{
				// A null block reads as Unknown; first byte 2 reads as Enabled and every other
				// value as Disabled, so the enum numbers don't match the stored byte.
				if (blockData == null)
					return Modes.Unknown;

				switch (blockData[0])
				{
					case 2:
						return Modes.Enabled;
					default:
						return Modes.Disabled;
				}
			}
			set
			{
				switch (value)
				{
					case Modes.Disabled:
					{
						// Blocks shorter than 12 bytes are left unchanged. Setting Enabled or
						// Disabled on a null block throws NullReferenceException.
						if (blockData.Length >= 12)
						{
							blockData[0] = 3;
							blockData[1] = 0x00;
							blockData[2] = 0x00;
							blockData[3] = 0x00;

							blockData[4] = 0x32;

							blockData[5] = 0x3C;

							blockData[6] = 0x46;

							blockData[7] = 0x50;

							blockData[8] = 0xE0;
							blockData[9] = 0xE9;
							blockData[10] = 0xCE;
							blockData[11] = 0x01;
						}
					}
					break;

					case Modes.Enabled:
					{
						blockData[0] = 2;
						for (int i = 1; i < blockData.Length; i++)
							blockData[i] = 0;
					}
					break;
					case Modes.Unknown:
					default:
						break;
				}
			}
		}

		public StartupSettingsWindowsEight(byte[] blockData, string name)
		{
			this.blockData = blockData;
			Name = name;
		}


		public override string ToString()
		{
			return Name + ": " + Mode;
		}

		public enum Modes
		{
			Disabled = 0,
			Enabled = 1,
			Unknown = 2
		}
	}
}
