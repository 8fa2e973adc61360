using UnityEngine;

/// <summary>
/// Serialized data asset listing sound entries, each holding a type, a key, an asset path and a
/// volume.
/// </summary>
public class SoundList : DataClassBase
{
#region INNER_CLASS
	
	[System.Serializable]
	public class InnerClass
	{
		[SerializeField]
		private SOUND_TYPE m_SoundType;
		public SOUND_TYPE SoundType{
			get{ return m_SoundType; }
			set{ m_SoundType = value; }
		}
		[SerializeField]
		private string m_SoundKey = string.Empty;
		public string SoundKey{
			get{ return m_SoundKey; }
			set{ m_SoundKey = value; }
		}
		[SerializeField]
		private string m_AssetPath = string.Empty;
		public string AssetPath{
			get{ return m_AssetPath; }
			set{ m_AssetPath = value; }
		}
		/// <summary>
		/// Defaults to full volume when an entry does not set it.
		/// </summary>
		[SerializeField]
		private float m_Volume = 1.0f;
		public float Volume 
		{ 
			get
			{
				return m_Volume;
			}
			set
			{
				m_Volume = value;
			}
		}
	}
	
	public enum SOUND_TYPE
	{
		BGM,
		SE,
		/// <summary>
		/// It is the last member, so its value, 2, is the count of the types before it.
		/// </summary>
		MAX_NUM,
	}
#endregion
	
	[SerializeField]
	private InnerClass[] m_Param;
	public InnerClass[] Param { get { return m_Param; } }
}
