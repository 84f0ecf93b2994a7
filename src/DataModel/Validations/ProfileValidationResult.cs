/*
 * Server reply to a profile validation, holding the server's time, an optional GameProfile and a
 * restart flag. The profile is preceded by a presence bool, so Load can return null for it.
 */
using UnityEngine;
using ServerInit;
using System;
using ServerActions;

namespace DataModel.Validations
{
  public class ProfileValidationResult : BaseInit<ProfileValidationResult>
  {
    //---------------------------------------
    public DateTime ServerDateTime;
    public DataModel.DataSpace.GameProfile GameProfile;
    public bool NeedRestart;

    //---------------------------------------
    public ProfileValidationResult()
    {

    }
    //---------------------------------------


    #region --------------- Serialize ---------------

    public override void SaveBinary(System.IO.BinaryWriter writer)
    {
      writer.Write(ServerDateTime.Ticks);

      Boolean hasGameProfile = GameProfile != null;
      writer.Write(hasGameProfile);
      Debug.Log("SAVE!!!");

      if (hasGameProfile)
      {
        GameProfile.SaveBinary(writer);
        // Besides writing the profile, saving also registers its GameDatas with
        // ServerActions.AddSerializationTask under the AdvertisingFuel category.
        ServerActions.ServerActions.AddSerializationTask
          (GameProfile.GameDatas, ValidationCategory.AdvertisingFuel);
      }

      writer.Write(NeedRestart);
    }

    public static ProfileValidationResult Load(System.IO.BinaryReader reader)
    {
      DateTime serverTime = new DateTime(reader.ReadInt64());

      Boolean hasGameProfile = reader.ReadBoolean();

      // Initializer assignments run in order, so the profile, when present, is read before the
      // NeedRestart flag, which matches the write order.
      return new ProfileValidationResult()
      {
        ServerDateTime = serverTime,
        GameProfile = hasGameProfile ? DataModel.DataSpace.GameProfile.Load(reader) : null,
        NeedRestart = reader.ReadBoolean()
      };
    }

    #endregion //---------- Serialize ---------------
  }
}
