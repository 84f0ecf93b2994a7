/*
 * Validation record made of the GameDatasCrc value, the game settings id and the registration
 * time, stored in binary in that order.
 */
using System;

using ServerInit;

namespace DataModel.Validations
{
  public class ProfileValidation : BaseInit<ProfileValidation>
  {
    public Int32 GameDatasCrc;

    public String GameSettingsId;

    public DateTime RegistrationDateTime;

    //-----------------------------------------
    public ProfileValidation(int crc, string settingsId, DateTime registrationDateTime)
    {
      GameDatasCrc = crc;
      GameSettingsId = settingsId;
      RegistrationDateTime = registrationDateTime;
    }

    #region --------------- Seriaize ---------------

    public override void SaveBinary(System.IO.BinaryWriter writer)
    {
      writer.Write(GameDatasCrc);
      writer.Write(GameSettingsId);
      writer.Write(RegistrationDateTime.Ticks);
    }

    public static ProfileValidation Load(System.IO.BinaryReader reader)
    {
      // C# evaluates these arguments left to right, so the reads follow SaveBinary's order: Int32,
      // then string, then ticks.
      return new ProfileValidation(
        reader.ReadInt32(),
        reader.ReadString(),
        new DateTime(reader.ReadInt64())
        );
    }

    #endregion //--------- Serialize ---------------
  }
}
