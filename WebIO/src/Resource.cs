/*
 * Loads assets by path, either from Unity Resources or, when useAssetBundle is set, from
 * AssetBundleManager bundles for certain path groups. Both Load overloads go through LoadAsset.
 */
using System.IO;
using UnityEngine;

public class Resource : MonoBehaviour
{
	public static bool useAssetBundle = false;
	
	/* ResourceLoad */
	public static T Load<T>(string assetPath) where T : Object
	{
		// The "as T" cast gives null when the asset is missing or is of another type.
		return LoadAsset(ref assetPath, typeof(T)) as T;
	}
	
	public static Object Load(string assetPath)
	{
		return LoadAsset(ref assetPath, typeof(Object));
	}
	
	private static Object LoadAsset(ref string assetPath, System.Type systemTypeInstance)
	{
		Object result = null;
		
		if(useAssetBundle)
		{
			// Paths containing "Sound/MENT" go to the local ment bundle, and paths containing
			// "AvatarData/" or "DataTable/" go to the data table bundle. Both are looked up by
			// file name without extension, so "DataTable/Items" looks up "Items". All other paths
			// still use Resources.
			if(assetPath.Contains("Sound/MENT"))
			{
				string fileName = Path.GetFileNameWithoutExtension(assetPath);
				result = AssetBundleManager.Instance.GetAsset(AssetBundleManager.GetGlobalLocalMentBundleName(), fileName, systemTypeInstance);
			}
			else if(assetPath.Contains("AvatarData/") || assetPath.Contains("DataTable/"))
			{
				string fileName = Path.GetFileNameWithoutExtension(assetPath);
				result = AssetBundleManager.Instance.GetAsset(AssetBundleManager.dataTableAssetBundleName, fileName, systemTypeInstance);
			} 
			else
			{
				result = Resources.Load(assetPath, systemTypeInstance);
			}
		}
		else
		{
			result = Resources.Load(assetPath, systemTypeInstance);
		}
		
		return result;
	}
}
