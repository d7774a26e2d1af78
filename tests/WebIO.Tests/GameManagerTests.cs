using Xunit;

namespace WebIO.Tests
{
	public class GameManagerTests : Client
	{
		[Fact]
		public void SecurityValues_KeepSetAddAndSubtract_InTheNativeLibrary()
		{
			SecurityInt i = 5;                  // a plain value becomes a new secure value
			Assert.True(i.Add(3));
			Assert.True(i.Subtract(10));
			Assert.Equal(-2, i.v);
			i.Set(7);
			int plain = i;
			Assert.Equal(7, plain);
			Assert.True(i > (SecurityInt)6 && i <= (SecurityInt)7);

			SecurityLong l = 5000000000L;       // beyond 32 bits
			l.Add(1);
			Assert.Equal(5000000001L, (long)l);

			SecurityFloat f = 1.5f;
			f.Subtract(0.25f);
			Assert.Equal(1.25f, f.v);

			SecurityByte b = 200;               // held as one byte: 200 + 100 wraps to 44
			Assert.Equal(200, b.v);
			b.Add(100);
			Assert.Equal(44, (byte)b);
		}

		[Fact]
		public void Tables_LoadFromResources_AndARowReadsBack()
		{
			GameManager gm = GameManager.Instance;
			// GameManager.Awake switches to bundles; the tables here ship as Resources, as in the editor.
			Assert.True(Resource.useAssetBundle);
			Resource.useAssetBundle = false;
			try
			{
				gm.ResetLoadedTable();
				gm.LoadTable_StartUp();
				gm.PreLoadTables();
				gm.LoadTables();

				GameManager.PlayModeBoostTable row = gm.GetPlayModeBoostTable(5);
				Assert.Equal(5, row.index);
				Assert.Equal(new int[4], row.itemCode);
				Assert.Null(gm.GetPlayModeBoostTable(4));        // the file has no play mode 4
				Assert.Equal("LocalizationSystem Table is Empty!", gm.GetLocalizationSystemTxt(3006));
			}
			finally
			{
				Resource.useAssetBundle = true;
			}
		}

		[Fact]
		public void SetGameScene_KeepsThePreviousScene_WhenTheSameSceneIsSetAgain()
		{
			GameManager gm = GameManager.Instance;
			gm.SetGameScene(GameManager.GameScene.STARTUP);
			gm.SetGameScene(GameManager.GameScene.MAIN_LOBBY);
			gm.SetGameScene(GameManager.GameScene.MAIN_LOBBY);

			Assert.Equal(GameManager.GameScene.MAIN_LOBBY, gm.GetCurrentGameScene());
			Assert.Equal(GameManager.GameScene.STARTUP, gm.prevScene);
		}
	}
}
