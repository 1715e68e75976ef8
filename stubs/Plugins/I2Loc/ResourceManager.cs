// Stand-in for I2 Localization's I2.Loc.ResourceManager and IResourceManager_Bundles: only the list of
// registered bundle managers (pInstance.mBundleManagers), emptied when the stand-in resets.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
    public interface IResourceManager_Bundles
    {
        UnityEngine.Object LoadFromBundle(string path, Type assetType);
    }

    public class ResourceManager
    {
        private static ResourceManager instance;

        static ResourceManager()
        {
            StandIn.Resetting += () => instance = null;
        }

        public List<IResourceManager_Bundles> mBundleManagers = new List<IResourceManager_Bundles>();

        public static ResourceManager pInstance
        {
            get { return instance ?? (instance = new ResourceManager()); }
        }
    }
}
