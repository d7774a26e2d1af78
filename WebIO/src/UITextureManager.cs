/*
 * Loads UI textures on demand from packed texture files. At init, a header table is read that maps
 * each "name_number" key to a format, dimensions, a byte offset, a size and a data-file number.
 * LoadTexture seeks to that offset in the matching open stream and reads the bytes. It builds a
 * Texture2D either by PNG decode or by native LZ4 decompression into raw GPU data, optionally
 * halves it or converts it to RGBA4444, and caches it with a reference count. ClearTexture lowers
 * the count, and at zero it schedules a check about two seconds later in which Update destroys
 * every cached texture still unreferenced. InitTextureData must run before LoadTexture can find
 * anything.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

public class UITextureManager : MonoBehaviour
{		
	public static bool IsActive;
	/// <summary>
	/// Header entry plus runtime cache state; texHeaderList stores these as object, so every reader
	/// casts back with as.
	/// </summary>
	class TEXTURE_OUTPUT_DATA
	{
		public string name;
		public TEXTURE_EXT_TYPE texType;
		public int oriwidth;
		public int oriheight;
		public int width;
		public int height;
		public int size;
		public int beginPos;
		public int decompSize;
		public uint fileNum;
		
		/// <summary>
		/// Cached texture, or null until LoadTexture builds it or after TexDestroyCheck destroys
		/// it; the header fields stay so the texture can be rebuilt from file.
		/// </summary>
		public Texture2D tex2d;
		/// <summary>
		/// Number of LoadTexture calls not yet matched by ClearTexture; TexDestroyCheck destroys
		/// the texture only while this is zero.
		/// </summary>
		public int refCount;
		/// <summary>
		/// When true, ClearTexture does not schedule the destroy check for this entry on reaching
		/// zero.
		/// </summary>
		public bool dontClearByRefCount;
		
		public TEXTURE_OUTPUT_DATA()
		{
		}
		
		public void Clear()
		{
			name = null;
			texType = TEXTURE_EXT_TYPE.NONE;
			width = 0;
			height = 0;
            size = 0;
			beginPos = 0;
            fileNum = 0;

			tex2d = null;
			refCount = 0;
			dontClearByRefCount = false;
		}
	}
	
	/// <summary>
	/// Header record with the same file fields as TEXTURE_OUTPUT_DATA, but texType kept as a raw
	/// int and no cache state.
	/// </summary>
	public class TEXTURE_DATA
	{
		public string name;
		public int texType;
		public int oriwidth;
		public int oriheight;
		public int width;
		public int height;
		public int size;
		public int beginPos;
		public int decompSize;
		public uint fileNum;
		
		public TEXTURE_DATA()
		{
		}
		
		public void Clear()
		{
			name = string.Empty;		
			texType = 0;

            oriwidth = 0;
            oriheight = 0;
            width = 0;
			height = 0;
			size = 0;
			beginPos = 0;
			decompSize = 0;
			fileNum = 0;
        }
	}

	/// <summary>
	/// Values are read as Int32 from header data, so the numbers must match what the pack stores;
	/// LoadTexture throws "textype not found." for NONE and any unlisted value.
	/// </summary>
	public enum TEXTURE_EXT_TYPE
	{
		NONE = 0,
		PNG = 1,
		PVRTC_RGBA4 = 2,
		ATC = 3,
		RAW32 = 4,
		RAW16 = 5,
		ASTC_6X6 = 6,
		DXT5 = 7,
		DXT1 = 8,
		PVRTC_RGB4 = 9,
		ETC1 = 10,
	}
	
	public static bool destroyThis = false;


    #region singleton
    private static UITextureManager _instance;
    /// <summary>
    /// Lazily finds an existing component in the scene, otherwise creates a GameObject carrying
    /// one; Awake then keeps it alive across scene loads.
    /// </summary>
    public static UITextureManager Instance
    {
        get
        {
          if (_instance == null)
          {
              //UITextureManager 인스턴스를 검색
              _instance = FindObjectOfType(typeof(UITextureManager)) as UITextureManager;

              if (_instance == null)
              {
                  //못찾았으면 새로운 인스턴스 생성
                  GameObject go = new GameObject("UITextureManager", typeof(UITextureManager));
                  _instance = go.GetComponent<UITextureManager>();
              }
          }
          return _instance;
        }       
    }
    #endregion

	private UITextureManager() {}

	public static bool enableHalfSizeLoad = false;
	public static bool force16bitdepth = false;
	public static bool enableLoadFromUncompressedZipFile;
	/// <summary>
	/// Returns without change for GPUs whose name contains "adreno"; otherwise enables half-size
	/// loading when GameManager.Instance.myRamSize is below 1100 (e.g. 1024 enables it, 2048 does
	/// not), while ramsize itself is only logged.
	/// </summary>
	public static void TextureMemoryHint(int ramsize)
	{
		//gets called when we know ram size.
		Debug.Log(string.Format("TextureMemoryHint() {0} {1}", ramsize, SystemInfo.graphicsDeviceName));
		string devname = SystemInfo.graphicsDeviceName.ToLower();
		if(devname.Contains("adreno"))
			return;

        if (GameManager.Instance.myRamSize < 1100)
        {
            enableHalfSizeLoad = true;
        }
	}
	
	/// <summary>
	/// ETC1 textures are never halved, whatever the flag says.
	/// </summary>
	static bool IsHalfSizeLoadingRequired(TEXTURE_EXT_TYPE type)
	{
		if(type == TEXTURE_EXT_TYPE.ETC1)
			return false;
		return enableHalfSizeLoad;
	}
	
	/// <summary>
	/// RAW16 is already 16-bit and ETC1 is excluded, so only the other formats are converted to
	/// RGBA4444.
	/// </summary>
	static bool Is16BitDepthLoadingRequired(TEXTURE_EXT_TYPE type)
	{
		if(type == TEXTURE_EXT_TYPE.RAW16)
			return false;
		if(type == TEXTURE_EXT_TYPE.ETC1)
			return false;
		return force16bitdepth;
	}

	/// <summary>
	/// OpenFile appends file names directly to this prefix, so it must end in a separator; in
	/// asset-bundle mode "Android_" becomes the start of every file name.
	/// </summary>
	private string TexturePackPath = @"AssetBundles/TexPack/RGBA32/";
	private string TextureOnePackagePath = string.Empty;
	
	/// <summary>
	/// Keyed by "texName_texNum"; Dictionary.Add throws if the header data repeats a name.
	/// </summary>
	private Dictionary<string, object> texHeaderList = new Dictionary<string, object>();
	/// <summary>
	/// Keyed by fileNum; the streams stay open so LoadTexture can seek into them, until
	/// ClearTextureData closes them.
	/// </summary>
	private Dictionary<uint, Stream> texDataFileList = new Dictionary<uint, Stream>();

    private void Awake()
    {
        DontDestroyOnLoad(this);

        if (Resource.useAssetBundle)
        {
            TexturePackPath = AssetBundleManager.cacheDataPath + "/Android_";
        }

		IsActive = true;
    }
	
    private void OnDestroy()
    {
		destroyThis = true;
		IsActive = false;
		foreach(KeyValuePair<string, object> texData in texHeaderList)
		{
			TEXTURE_OUTPUT_DATA outputData = texData.Value as TEXTURE_OUTPUT_DATA;
			if(outputData.tex2d != null)
				DestroyImmediate(outputData.tex2d);
		}
		texHeaderList.Clear();
		texDataFileList.Clear();
    }
	
	/// <summary>
	/// A zero deadline means no check is pending; once the deadline passes, TexDestroyCheck resets
	/// it to zero first, so each scheduled check runs once.
	/// </summary>
	void Update()
	{
		if(nextTexDestroyCheckTime == 0.0f)
			return;
		if(Time.realtimeSinceStartup < nextTexDestroyCheckTime)
			return;
		
		StartCoroutine(TexDestroyCheck());
	}
	
	/// <summary>
	/// Sets the deadline only when none is pending, so later clears do not push it back: a clear at
	/// t=10 sets 12, and a clear at t=11 leaves it at 12.
	/// </summary>
	void SetupDestroyCheck()
	{
		if(nextTexDestroyCheckTime > 0.0f)
			return;
		
		nextTexDestroyCheckTime = Time.realtimeSinceStartup + 2.0f;
	}
	
	float nextTexDestroyCheckTime = 0.0f;
	/// <summary>
	/// Runs as a coroutine but does all its work before yield break; only textures are destroyed,
	/// while header entries remain for reloading.
	/// </summary>
	IEnumerator TexDestroyCheck()
	{
		nextTexDestroyCheckTime = 0.0f;
		
		foreach(KeyValuePair<string, object> texData in texHeaderList)
		{
			TEXTURE_OUTPUT_DATA outputData = texData.Value as TEXTURE_OUTPUT_DATA;
			if(outputData != null && outputData.refCount == 0)
			{
				if(outputData.tex2d != null)
				{
					Texture2D tex = outputData.tex2d;
					outputData.tex2d = null;
					UnityEngine.Object.Destroy(tex);
					Debug.Log("texdestroy " + texData.Key);
				}
			}
		}

		yield break;
	}
		
    /// <summary>
    /// FileStream throws when the file is missing, so this never returns null; callers catch the
    /// exception.
    /// </summary>
    private Stream OpenFile(string fileName)
    {
        Stream rt = null;
        
		string path = TexturePackPath + fileName;
		
		rt = new FileStream(path, FileMode.Open, FileAccess.Read);
        
		return rt;
    }

    /// <summary>
    /// Layout: an Int32 entry count, then per entry a length-prefixed BinaryReader string, eight
    /// Int32 fields and a UInt32 file number; truncated data throws to the caller, otherwise true
    /// is returned.
    /// </summary>
    private bool LoadTextureHeaderData(byte[] headerdata)
    {
		MemoryStream memStream = new MemoryStream(headerdata);
		BinaryReader memReader = new BinaryReader(memStream);

		int headerCount = memReader.ReadInt32();
		Debug.Log("LoadTextureHeaderData() " + headerdata.Length + " " + headerCount);
		for(int i=0;i<headerCount;i++)
		{
			TEXTURE_OUTPUT_DATA temp = new TEXTURE_OUTPUT_DATA();
			temp.Clear();
			temp.name = memReader.ReadString();
			temp.texType = (TEXTURE_EXT_TYPE)memReader.ReadInt32();
			temp.oriwidth = memReader.ReadInt32();
			temp.oriheight = memReader.ReadInt32();
			temp.width = memReader.ReadInt32();
			temp.height = memReader.ReadInt32();
			temp.size = memReader.ReadInt32();
			temp.beginPos = memReader.ReadInt32();
			temp.decompSize = memReader.ReadInt32();
			temp.fileNum = memReader.ReadUInt32();
			texHeaderList.Add(temp.name, temp);
		}
		
		memReader.Close();
        return true;
    }
	

	/// <summary>
	/// useTexOnefile is a constant false local, so the separated-file path is always taken;
	/// existing textures and streams are released first.
	/// </summary>
	public void InitTextureData()
    {
		ClearTextureData();
		
		bool useTexOnefile = false;
		if(useTexOnefile)
		{
			InitTextureData_OnePackage();
		}
		else
		{
			InitTextureData_Separated();
		}
    }

	/// <summary>
	/// 512*1024*2 = 1,048,576 bytes, shared by the PVR, ATC, ASTC, DDS and ETC1 loaders; its whole
	/// length is passed to LoadRawTextureData, and each load overwrites it.
	/// </summary>
	private byte[] sharedDecompressBuffer = new byte[512*1024*2];
	/// <summary>
	/// Trailer layout at the end of the package: the last 4 bytes must equal a fixed value, the 4
	/// before hold the compressed header size XORed with a fixed constant, and the 4 before those
	/// hold the decompressed size. For a 1000-byte file with headerSize 88, the compressed header
	/// spans offsets 900 to 988.
	/// </summary>
	public void InitTextureData_OnePackage()
	{
		Stream fs = null;
		
		try
		{
			fs = new FileStream(TextureOnePackagePath, FileMode.Open, FileAccess.Read);
		}
		catch (System.Exception)
		{
		}
		if (fs == null)
		{
			Debug.Log("텍스쳐 원패키지 파일 오픈 실패. " + TextureOnePackagePath);
			return;
		}
		
		try
		{
			int head = 0;
			int headerSize = 0;
			int headerSizeOri = 0;
			byte[] buf = null;
			
			buf = new byte[4];
			fs.Seek(-4, SeekOrigin.End);
			fs.Read(buf, 0, buf.Length);
			head = System.BitConverter.ToInt32(buf, 0);
			if(head != 0x35FE9728)
			{
				throw new System.Exception("CodeError");
			}
			
			buf = new byte[4];
			fs.Seek(-8, SeekOrigin.End);
			fs.Read(buf, 0, buf.Length);
			headerSize = System.BitConverter.ToInt32(buf, 0) ^ 0x20130326;
			
			buf = new byte[4];
			fs.Seek(-12, SeekOrigin.End);
			fs.Read(buf, 0, buf.Length);
			headerSizeOri = System.BitConverter.ToInt32(buf, 0);
			
			buf = new byte[headerSize];
			fs.Seek(-headerSize-12, SeekOrigin.End);
			fs.Read(buf, 0, buf.Length);
						
			byte[] buf2 = new byte[headerSizeOri];
			
			MemoryStream ms1 = new MemoryStream(buf);
			// Managed LZ4 decoder used only for the header; a single Read fills buf2 with up to
			// headerSizeOri bytes.
			Lz4.Lz4DecoderStream lz4ds = new Lz4.Lz4DecoderStream(ms1, long.MaxValue);
			int resultSize = lz4ds.Read(buf2, 0, buf2.Length);
			lz4ds.Close();
			ms1.Close();
			
			LoadTextureHeaderData(buf2);
		}
		catch (System.Exception)
		{
			// 언팩실패하면 어쩔수없이 nothing.
		}
		
		// Any exception while unpacking is swallowed, so an empty header list is the only failure
		// signal, and the stream is then not registered.
		if(texHeaderList.Count == 0)
		{
			Debug.Log("텍스쳐 헤더 데이터 읽기 실패.");
			return;
		}
		
		// Registered as file 0, so every entry in a one-package header must carry fileNum 0.
		texDataFileList.Add(0, fs);		
	}	

	/// <summary>
	/// Reads the whole header file, then tries data files tex_00 to tex_19 (i=7 gives
	/// "tex_07.txd.unity3d"); missing files are logged and skipped, and entries pointing at them
	/// make LoadTexture return null.
	/// </summary>
	public void InitTextureData_Separated()
	{
			using (Stream fs = OpenFile("texdata.txh.unity3d"))
			{
				byte[] chData = new byte[fs.Length];
				fs.Read(chData, 0, chData.Length); // 전체 용량만큼 읽어들이기
				fs.Close();
				LoadTextureHeaderData(chData);
			}
		
		if(texHeaderList.Count == 0)
		{
			Debug.Log("텍스쳐 헤더 데이터 읽기 실패.");
			return;
		}
    	
		for(int i=0;i < 20;i++)
		{
			string filename = @"tex_"+ i.ToString("00") + ".txd.unity3d";
			try
			{
				Stream fs = OpenFile(filename);
				if(fs != null) 
				{
					texDataFileList.Add((uint)i, fs);
	            }
			}
			catch
			{
				Debug.Log(filename + " 파일이 존재하지 않음");
			}
		}
	}

	/// <summary>
	/// Timestamps for the log line in LoadTexture: st before the read, lt after it, dt after
	/// decompression or before PNG decode, mt after texture creation, pt after post-processing.
	/// </summary>
	float perf_st;
	float perf_lt;
	float perf_dt;
	float perf_mt;
	float perf_pt;
	/// <summary>
	/// Returns 0 unless b is at least 0.0001 s after a; otherwise milliseconds, e.g. a=1.0,
	/// b=1.0125 gives 12.5.
	/// </summary>
	float CalcElapse_ms(float a, float b)
	{
		if(b < a + 0.0001)
			return 0.0f;
		
		return 1000.0f * (b - a);
	}
	
	/// <summary>
	/// Native LZ4 decompressor; its return value is compared with the expected decompressed size.
	/// </summary>
	[DllImport("lz4decompnative")]
    private static extern int LZ4DecompressNative(System.IntPtr dest, int destsize, System.IntPtr src, int srcsize);

	/// <summary>
	/// The 4x4 texture is a placeholder; LoadImage replaces its size and format from the PNG data,
	/// and a failed decode destroys it and returns null.
	/// </summary>
	Texture2D LoadFromPng(ref byte[] texBytes)
	{
		Texture2D tex2d = null;
		
		perf_dt = Time.realtimeSinceStartup;
		tex2d = new Texture2D(4, 4, TextureFormat.RGBA32, false, true);
		
		bool loaded = tex2d.LoadImage(texBytes);
		perf_mt = Time.realtimeSinceStartup;
        if (loaded == false)
        {
            UnityEngine.Object.Destroy(tex2d);
            tex2d = null;
        }
		
		return tex2d;
	}

	bool DecompressLZ4(ref byte[] srcbuffer, int decompsize) //caution : srcbuffer will be continuously used by next texture load!
	{
		return DecompressLZ4(ref srcbuffer, ref sharedDecompressBuffer, decompsize);
	}
	/// <summary>
	/// Pins both arrays so native code gets stable addresses, freeing the handles right after the
	/// call. Success requires the returned count to equal decompsize exactly, e.g. 65536 expected
	/// and 65536 written.
	/// </summary>
	bool DecompressLZ4(ref byte[] srcbuffer, ref byte[] decompbuffer, int decompsize)
	{
		GCHandle shandle = GCHandle.Alloc(srcbuffer, GCHandleType.Pinned);
		GCHandle dhandle = GCHandle.Alloc(decompbuffer, GCHandleType.Pinned);
		int retval = UITextureManager.LZ4DecompressNative(dhandle.AddrOfPinnedObject(), decompbuffer.Length, shandle.AddrOfPinnedObject(), srcbuffer.Length);
		shandle.Free();
		dhandle.Free();
		
		perf_dt = Time.realtimeSinceStartup;
		return (decompsize == retval);
	}	
	
	/// <summary>
	/// Returns null when decompression fails; on success, the texture is filled from the shared
	/// buffer.
	/// </summary>
	Texture2D LoadFromPvr(ref byte[] texBytes, int width, int height, int pvrsize, bool useRGBA)
	{
		Texture2D tex2d = null;
		
		bool bRet = DecompressLZ4(ref texBytes, pvrsize);
		
		if(bRet)
		{
			TextureFormat textform = TextureFormat.PVRTC_RGB4;
			
			if(useRGBA)
			{
				textform = TextureFormat.PVRTC_RGBA4;
				tex2d = new Texture2D(width, height, textform, false, true);
			}
			else
			{
				textform = TextureFormat.PVRTC_RGB4;
				tex2d = new Texture2D(width, height, textform, false, true);
			}
			
			tex2d.LoadRawTextureData(sharedDecompressBuffer);
		}
		perf_mt = Time.realtimeSinceStartup;
		return tex2d;
	}

	Texture2D LoadFromAtc(ref byte[] texBytes, int width, int height, int atcsize)
	{
		Texture2D tex2d = null;
		
		bool bRet = DecompressLZ4(ref texBytes, atcsize);
		
		if(bRet)
		{
			tex2d = new Texture2D(width, height, TextureFormat.ATC_RGBA8, false, true);
			tex2d.LoadRawTextureData(sharedDecompressBuffer);
		}
		perf_mt = Time.realtimeSinceStartup;
		return tex2d;
	}

	/// <summary>
	/// Uses its own buffer of exactly rawsize bytes rather than the shared 1 MiB one, so raw
	/// textures may be larger and the buffer length matches the pixel data.
	/// </summary>
	Texture2D LoadFromRaw(ref byte[] texBytes, int width, int height, int rawsize, bool is32bpp)
	{
		byte[] decompbuffer = new byte[rawsize];
		
		bool bRet = DecompressLZ4(ref texBytes, ref decompbuffer, rawsize);
		
		Texture2D tex2d = null;
		if(bRet)
		{
			if(is32bpp)
			{
				tex2d = new Texture2D(width, height, TextureFormat.RGBA32, false, true);
			}
			else
			{
				tex2d = new Texture2D(width, height, TextureFormat.RGBA4444, false, true);
			}

			tex2d.LoadRawTextureData(decompbuffer);
		}
		perf_mt = Time.realtimeSinceStartup;
		return tex2d;
	}

	Texture2D LoadFromAstc(ref byte[] texBytes, int width, int height, int astcsize)
	{
		Texture2D tex2d = null;
		bool bRet = DecompressLZ4(ref texBytes, astcsize);
		
		if(bRet)
		{
			tex2d = new Texture2D(width, height, TextureFormat.ASTC_RGBA_6x6, false, true);
			tex2d.LoadRawTextureData(sharedDecompressBuffer);
		}
		perf_mt = Time.realtimeSinceStartup;
		return tex2d;
	}
	
	
	Texture2D LoadFromDDS(ref byte[] texBytes, int width, int height, int ddssize, bool isDXT1)
	{
		Texture2D tex2d = null;
		bool bRet = DecompressLZ4(ref texBytes, ddssize);
		
		if(bRet)
		{
			TextureFormat tf = TextureFormat.DXT5;
			if(isDXT1)
				tf = TextureFormat.DXT1;
				                     
			tex2d = new Texture2D(width, height, tf, false, true);
			tex2d.LoadRawTextureData(sharedDecompressBuffer);
		}
		perf_mt = Time.realtimeSinceStartup;
		return tex2d;
	}
	
	Texture2D LoadFromETC1(ref byte[] texBytes, int width, int height, int etc1size)
	{
		Texture2D tex2d = null;
		
		bool bRet = DecompressLZ4(ref texBytes, etc1size);
		
		if(bRet)
		{
			tex2d = new Texture2D(width, height, TextureFormat.ETC_RGB4, false, true);
			tex2d.LoadRawTextureData(sharedDecompressBuffer);
		}
		perf_mt = Time.realtimeSinceStartup;
		return tex2d;
	}
	
	
	/// <summary>
	/// The key is texName + "_" + texNum, so ("btn", 2) looks up "btn_2". A cached texture just
	/// gains a reference. Otherwise it is read, built, post-processed and cached with one
	/// reference. Null is returned for an unknown key, a missing data stream or a failed build, and
	/// oriwidth/oriheight are written only on success.
	/// </summary>
	public Texture2D LoadTexture(string texName, ref int oriwidth, ref int oriheight, int texNum = 0)
	{
		string name = texName + "_" + texNum;
		if(texHeaderList != null && texHeaderList.ContainsKey(name))
		{
			TEXTURE_OUTPUT_DATA outputData = texHeaderList[name] as TEXTURE_OUTPUT_DATA;
			if(outputData.tex2d == null)
			{
				if(texDataFileList != null && texDataFileList.ContainsKey(outputData.fileNum))
				{
					perf_st = Time.realtimeSinceStartup;
					Stream fs = texDataFileList[outputData.fileNum];
					byte[] texBytes = new byte[outputData.size];
					fs.Seek(outputData.beginPos, System.IO.SeekOrigin.Begin);
					fs.Read(texBytes, 0, texBytes.Length);

					perf_lt = Time.realtimeSinceStartup;
					
                    Texture2D newtex = null;
					// Cleared before each build; the final Apply runs only while it is false.
					skipApply = false;
                    // Loader exceptions are logged and leave newtex null, which is handled below
                    // as TexError.
                    try
                    {
                        if (outputData.texType == TEXTURE_EXT_TYPE.PNG)
                        {
                            newtex = LoadFromPng(ref texBytes);
                        }
                        else if (outputData.texType == TEXTURE_EXT_TYPE.PVRTC_RGBA4 || outputData.texType == TEXTURE_EXT_TYPE.PVRTC_RGB4)
                        {
							bool useRGBA = (outputData.texType == TEXTURE_EXT_TYPE.PVRTC_RGBA4);
							newtex = LoadFromPvr(ref texBytes, outputData.width, outputData.height, outputData.decompSize, useRGBA);
                        }
                        else if (outputData.texType == TEXTURE_EXT_TYPE.ATC)
                        {
                            newtex = LoadFromAtc(ref texBytes, outputData.width, outputData.height, outputData.decompSize);
                        }
						else if (outputData.texType == TEXTURE_EXT_TYPE.RAW32)
						{
							newtex = LoadFromRaw(ref texBytes, outputData.width, outputData.height, outputData.decompSize, true);
						}
						else if (outputData.texType == TEXTURE_EXT_TYPE.RAW16)
						{
							newtex = LoadFromRaw(ref texBytes, outputData.width, outputData.height, outputData.decompSize, false);
						}
						else if (outputData.texType == TEXTURE_EXT_TYPE.ASTC_6X6)
						{
							newtex = LoadFromAstc(ref texBytes, outputData.width, outputData.height, outputData.decompSize);
						}
						else if (outputData.texType == TEXTURE_EXT_TYPE.DXT5)
						{
							newtex = LoadFromDDS(ref texBytes, outputData.width, outputData.height, outputData.decompSize, false);
						}
						else if (outputData.texType == TEXTURE_EXT_TYPE.DXT1)
						{
							newtex = LoadFromDDS(ref texBytes, outputData.width, outputData.height, outputData.decompSize, true);
						}
						else if (outputData.texType == TEXTURE_EXT_TYPE.ETC1)
						{
							newtex = LoadFromETC1(ref texBytes, outputData.width, outputData.height, outputData.decompSize);
						}
						else
						{
							throw new System.Exception("textype not found.");
						}
					}
					catch (System.Exception e)
					{
						Debug.Log(string.Format("FailToCreate. {0} {1}", name, e.ToString()));
                    }
					
					try
					{
						if(newtex)
						{
							// Copies the pixels into a mipmapped RGBA32 texture whose Apply builds
							// the mip chain; mip level 1 is half size, e.g. 512x256 becomes
							// 256x128, and newtex is resized to that and refilled.
							if(IsHalfSizeLoadingRequired(outputData.texType))
							{
								Texture2D t2 = new Texture2D(outputData.width, outputData.height, TextureFormat.RGBA32, true, true);
								Color32[] colA = newtex.GetPixels32();
								t2.SetPixels32(colA);
								t2.Apply();
								bool b = newtex.Resize(outputData.width / 2, outputData.height / 2, TextureFormat.RGBA32, false);
								Color32[] col2 = t2.GetPixels32(1);
								if(col2.Length > 0)
								{
									newtex.SetPixels32(col2);
								}
								UnityEngine.Object.Destroy(t2);
							}
							// Resize reallocates newtex as RGBA4444 at the same size, discarding
							// its pixels, so they are first preserved in an Instantiate copy and
							// then written back.
							if(Is16BitDepthLoadingRequired(outputData.texType))
							{
								Texture2D t2 = (UnityEngine.Object.Instantiate(newtex) as Texture2D);
								bool b = newtex.Resize(t2.width, t2.height, TextureFormat.RGBA4444, false);
								Color32[] col2 = t2.GetPixels32();
								if(col2.Length > 0)
								{
									newtex.SetPixels32(col2);
								}
								UnityEngine.Object.Destroy(t2);
								
							}
                            // Apply(false, true) uploads without mipmaps and drops the CPU-side
                            // copy, so the cached texture's pixels can no longer be read back.
                            if (!skipApply)
                                newtex.Apply(false, true);
						}
					}
					catch (System.Exception e)
					{
						Debug.Log(string.Format("FailToResize. {0} {1}", name, e.ToString()));
                    }
					
					perf_pt = Time.realtimeSinceStartup;
					
					float all = perf_pt;
					float elapL = CalcElapse_ms(perf_st, perf_lt);
					float elapD = CalcElapse_ms(perf_lt, perf_dt);
					float elapM = CalcElapse_ms(perf_dt, perf_mt);
					float elapP = CalcElapse_ms(perf_mt, perf_pt);
					float elapT = CalcElapse_ms(perf_st, perf_pt);
					Debug.Log(string.Format("Tex. {0}:{1}x{2} ({3:0.0}:L{4:0.0}/D{5:0.0}/M{6:0.0}/P{7:0.0})", name, outputData.width, outputData.height, elapT, elapL, elapD, elapM, elapP));
					if(newtex)
					{
                        newtex.filterMode = FilterMode.Bilinear;
                        
						outputData.tex2d = newtex;
						outputData.tex2d.name = name; //else material texture name missing can occur. matname missing is that the tex object name is same as material name
						outputData.refCount = outputData.refCount + 1;
						oriwidth = outputData.oriwidth;
						oriheight = outputData.oriheight;
					}
					else
					{
						// Nothing is cached and the count is reset, so the next call for this key
						// retries the build.
						Debug.Log(string.Format("TexError. {0}", name));
						outputData.tex2d = null;
						outputData.refCount = 0;
					}
					
					return outputData.tex2d;
				}
			}
			else
			{
				outputData.refCount = outputData.refCount + 1;
				oriwidth = outputData.oriwidth;
				oriheight = outputData.oriheight;
				return outputData.tex2d;
			}
		}

		return null;
	}
	
	/// <summary>
	/// Decrements only while a texture is cached and clamps the count at zero; destruction happens
	/// later in TexDestroyCheck, so a LoadTexture inside the roughly two-second window reuses the
	/// texture.
	/// </summary>
	public void ClearTexture(string texName, int texNum = 0)
	{
		string name = texName + "_" + texNum;
		if(texHeaderList != null && texHeaderList.ContainsKey(name))
		{
			TEXTURE_OUTPUT_DATA outputData = texHeaderList[name] as TEXTURE_OUTPUT_DATA;
			if(outputData.tex2d != null)
			{
				outputData.refCount = outputData.refCount - 1;
                
				if(outputData.refCount <= 0)
				{
					if(outputData.dontClearByRefCount == false)
					{
						SetupDestroyCheck();
					}
					outputData.refCount = 0;
				}
			}
		}
	}
	
	bool skipApply = false;
	/// <summary>
	/// Destroys cached textures, closes every data stream and drops all header entries;
	/// InitTextureData must run again before LoadTexture can find anything.
	/// </summary>
	public void ClearTextureData()
	{
		foreach (KeyValuePair<string, object> texData in texHeaderList)
        {
			TEXTURE_OUTPUT_DATA outputData = texData.Value as TEXTURE_OUTPUT_DATA;
			if(outputData != null && outputData.tex2d)
			{
				UnityEngine.Object.Destroy(outputData.tex2d);
				outputData.tex2d = null;
			}
        }
		
		foreach (KeyValuePair<uint, Stream> texData in texDataFileList)
		{
			Stream fs = texData.Value;
			if(fs != null) 
			{
				fs.Close();
			}
		}

		texHeaderList.Clear();
		texDataFileList.Clear();
	}
}
