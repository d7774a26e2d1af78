/*
 * xUnit tests that exercise the secure value types, then the shared GameManager and SceneManager
 * instances: table loading, scene tracking, merging mask materials, creating manager cards and the
 * guide loading panel. Tests that change shared state, such as the asset bundle flag, the mask
 * material list, a balance table entry, the manager card map or the guide panel, put it back in
 * finally blocks. Later tests read the same instances, so leftover changes would carry over into
 * them.
 */
using System.Collections.Generic;
using ChaGuPacketLib.PktStruct;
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
			// After Add(3) the value is 8, so subtracting 10 gives -2, and both calls report true.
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
			// Switches loading to Resources for this test; finally restores true, the value
			// asserted just above.
			Resource.useAssetBundle = false;
			try
			{
				// Clears loaded tables first, so the startup, preload and full load steps start
				// from empty tables whatever earlier tests loaded.
				gm.ResetLoadedTable();
				gm.LoadTable_StartUp();
				gm.PreLoadTables();
				gm.LoadTables();

				GameManager.PlayModeBoostTable row = gm.GetPlayModeBoostTable(5);
				Assert.Equal(5, row.index);
				// Row 5 carries four item codes, all zero.
				Assert.Equal(new int[4], row.itemCode);
				Assert.Null(gm.GetPlayModeBoostTable(4));        // the file has no play mode 4
				// The localization table loaded here is empty, so the lookup returns this fallback
				// text.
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
			// Setting MAIN_LOBBY a second time must leave prevScene as STARTUP rather than
			// MAIN_LOBBY.
			gm.SetGameScene(GameManager.GameScene.MAIN_LOBBY);

			Assert.Equal(GameManager.GameScene.MAIN_LOBBY, gm.GetCurrentGameScene());
			Assert.Equal(GameManager.GameScene.STARTUP, gm.prevScene);
		}

		[Fact]
		public void AddNewMaskMaterial_KeepsEveryCode_PastAHundred()
		{
			GameManager gm = GameManager.Instance;
			List<ITEM_CARD> kept = gm.m_cMaskMaterialList;
			// A fresh list holding codes 1 to 100 with a count of 1 each; the original list is put
			// back in finally.
			gm.m_cMaskMaterialList = new List<ITEM_CARD>();
			for (int code = 1; code <= 100; code++)
				gm.m_cMaskMaterialList.Add(new ITEM_CARD { m_nCode = code, m_nRemainCount = 1 });
			var received = new List<ITEM_CARD> { new ITEM_CARD { m_nCode = 100, m_nRemainCount = 2 }, new ITEM_CARD { m_nCode = 101, m_nRemainCount = 1 } };
			try
			{
				// Code 100 already sits at index 99, so its count becomes 1 + 2 = 3. Code 101 is
				// new and is appended at index 100, giving 101 entries.
				gm.AddNewMaskMaterial(ref received);

				Assert.Equal(101, gm.m_cMaskMaterialList.Count);
				Assert.Equal(3, gm.m_cMaskMaterialList[99].m_nRemainCount);
				Assert.Equal(101, gm.m_cMaskMaterialList[100].m_nCode);
			}
			finally
			{
				gm.m_cMaskMaterialList = kept;
			}
		}

		[Fact]
		public void AddNewMyManagerCard_WithACodeNotInTheTable_AddsNoCard()
		{
			GameManager gm = GameManager.Instance;
			Assert.Null(gm.GetManagerTableData(200000001));     // the tables ship empty
			try
			{
				// A code with no table row yields null and leaves no card stored under 900001.
				Assert.Null(gm.AddNewMyManagerCard(900001, 200000001));
				Assert.Null(gm.GetMyManagerCardInfo(900001));
			}
			finally
			{
				gm.myAllManagerCardMap.Remove(900001);
			}
		}

		[Fact]
		public void GameLoadingPanel_OnTheTipBranch_IsReportedOpenAndCloses()
		{
			GameManager gm = GameManager.Instance;
			SceneManager sm = SceneManager.Instance;
			// a balance value of 0 always takes the tip branch; a tip panel without its prefab, holding its 8 tips
			gm.formulaBalanceTableMap.TryGetValue(105001, out object kept);
			gm.formulaBalanceTableMap[105001] = new GameManager.FormulaBalanceTable { index = 105001, value = 0f };
			var panel = new UnityEngine.GameObject("GuideGameLoadingPanel").AddComponent<GuideGameLoadingPanel>();
			for (int i = 0; i < 8; i++)
				panel.TipObj[i] = new UnityEngine.GameObject("Tip" + i);
			sm.guideGameLoadingPanel = panel;
			try
			{
				sm.OpenGameLoadingPanel();
				Assert.True(sm.IsOpenGameLoadingPanel());      // so LoadLevel opens no base panel over it
				sm.CloseGameLoadingPanel();
				Assert.False(panel.gameObject.activeSelf);
				Assert.False(sm.IsOpenGameLoadingPanel());
			}
			finally
			{
				gm.formulaBalanceTableMap.Remove(105001);
				if (kept != null)
					gm.formulaBalanceTableMap[105001] = kept;
				sm.guideGameLoadingPanel = null;
				// DestroyImmediate removes the tips and the panel at once, rather than at the end
				// of a frame.
				foreach (UnityEngine.GameObject tip in panel.TipObj)
					UnityEngine.Object.DestroyImmediate(tip);
				UnityEngine.Object.DestroyImmediate(panel.gameObject);
			}
		}
	}
}
