/*
 * Adds a facing and a fence texture to the base scene object. populate reads both from a map after
 * the base fields, and getMapR writes them back under the same keys. When a stored value equals
 * the enum's none member, it is replaced by front-left facing or the simple fence texture.
 * getImagesPath looks up the product model's resource folder on the first call and caches it.
 */
using UnityEngine;

public class SCDecoration : SCObject
{
		sc_kObjectOrientation orientation_;
		sc_kFenceTexture textureType_;
		string folderPath_ = string.Empty;
	
		/// <summary>
		/// A decoration created in code starts facing front-left with the simple fence texture.
		/// </summary>
		public SCDecoration (string clientId, GridPoint loc, string key, sc_kObjectType type)
				: base (clientId, loc, key, type)
		{
				orientation_ = sc_kObjectOrientation.sc_kObjectOrientationFrontLeft;
				textureType_ = sc_kFenceTexture.sc_kFenceTextureSimple;
				SC.Log ("SCDecoration Custom Constructor 2");
		}

		/// <summary>
		/// The parameterless constructor is used before populate. It sets only the bottom fence
		/// texture, so orientation holds the enum's zero value until populate or setOrientation
		/// runs.
		/// </summary>
		public SCDecoration ()
		{
				textureType_ = sc_kFenceTexture.sc_kFenceTextureBottom;
				SC.Log ("SCDecoration Constructor");
		}

		/// <summary>
		/// Returns false without reading its own keys when the base fields fail. Otherwise it
		/// always returns true, even when orientation or fence_type is absent and the default -1 is
		/// cast to the enum.
		/// </summary>
		public override bool populate (ELMap aMap)
		{
				bool retVal = base.populate (aMap);
				if (retVal == false) {
						return false;
				}
				orientation_ = (sc_kObjectOrientation)aMap.getIntValueForKey ("orientation", -1);
				
				if (orientation_ == sc_kObjectOrientation.sc_kObjectOrientationNone) {
						orientation_ = sc_kObjectOrientation.sc_kObjectOrientationFrontLeft;
				}
	
				
				textureType_ = (sc_kFenceTexture)aMap.getIntValueForKey ("fence_type", -1);
				
				if (textureType_ == sc_kFenceTexture.sc_kFenceTextureSimpleNone) {
						textureType_ = sc_kFenceTexture.sc_kFenceTextureSimple;
				}
				return true;
		}

		public override sc_kObjectOrientation getOrientation ()
		{
				return this.orientation_;
		}

		public override void setOrientation (sc_kObjectOrientation orient)
		{
				orientation_ = orient;
		}

		/// <summary>
		/// The first call looks up the product model's zip resource folder and caches it in
		/// folderPath_. Every call then returns that cached folder with "1" appended.
		/// </summary>
		public override string getImagesPath (sc_kObjectOrientation pOrientation)
		{
				SCVGProduct metaModel = (SCVGProduct)getVGObject ();
				
				if (folderPath_.Equals (string.Empty)) {
						folderPath_ = SCUtil.getResourceFolderPath (metaModel, kGResourceType.kGResourceTypeZip);
				}
				return folderPath_ + "1";
		}

		public SCVGDecorationProduct getMetaModel ()
		{
				return ((SCVGDecorationProduct)getVGObject ());
		}

		/// <summary>
		/// Extends the base map with orientation and fence_type stored as ints, the same keys
		/// populate reads.
		/// </summary>
		public ELMap getMapR ()
		{
				ELMap retVal = base.getMapR ();
				retVal.setKeyValue ("orientation", new ELInt ((int)orientation_));
				retVal.setKeyValue ("fence_type", new ELInt ((int)textureType_));
				return retVal;
		}
		
		public string getAsJSON ()
		{
				// Appends the closing brace that the base JSON leaves open; orientation is written
				// as its number, as getMapR stores it.
				string retVal = base.getAsJSON () + ",\"orientation\":" + (int)orientation_ + "}";
		
				return retVal;
		}

		public sc_kFenceTexture getFenceTextureType ()
		{
				return textureType_;
		}

		public void setFenceTextureType (sc_kFenceTexture textureType)
		{
				this.textureType_ = textureType;
		}
	
}
