/*
 * Builds the protobuf file descriptor for the ProfileDataProtobuf message from embedded encoded
 * bytes. The message has eight properties: Id, Gold, Diamond, MainMissionProgress, AdsCount,
 * WeaponId, HatId and EquipId. Descriptor returns the value that the static constructor builds
 * once, before the class is first used.
 */
using System;
using System.Linq;
using Google.Protobuf;
using Google.Protobuf.Reflection;
using pb = global::Google.Protobuf;

#pragma warning disable 1591, 0612, 3021
#region Messages

/// <summary>
/// Holder for reflection information generated from ProfileDataProtobuf.proto
/// </summary>
public static partial class ProfileDataProtobufReflection {

  #region Descriptor
  /// <summary>File descriptor for ProfileDataProtobuf.proto</summary>
  public static Google.Protobuf.Reflection.FileDescriptor Descriptor {
    get { return descriptor; }
  }
  private static Google.Protobuf.Reflection.FileDescriptor descriptor;

  static ProfileDataProtobufReflection() {
    byte[] descriptorData = global::System.Convert.FromBase64String(
        string.Concat(
          "ChlQcm9maWxlRGF0YVByb3RvYnVmLnByb3RvIqEBChNQcm9maWxlRGF0YVBy",
          "b3RvYnVmEgoKAmlkGAEgASgFEgwKBGdvbGQYAiABKAUSDwoHZGlhbW9uZBgD",
          "IAEoBRIbChNtYWluTWlzc2lvblByb2dyZXNzGAQgASgJEhAKCGFkc0NvdW50",
          "GAUgASgFEhAKCHdlYXBvbklkGAYgASgJEg0KBWhhdElkGAcgASgJEg8KB2Vx",
          "dWlwSWQYCCABKAliBnByb3RvMw=="));
    // The message has no dependencies on other files, so the dependency array is empty. The
    // property names must match the ProfileDataProtobuf property names in this order.
    descriptor = Google.Protobuf.Reflection.FileDescriptor.FromGeneratedCode(descriptorData,
        new Google.Protobuf.Reflection.FileDescriptor[] { },
        new Google.Protobuf.Reflection.GeneratedClrTypeInfo(null, new Google.Protobuf.Reflection.GeneratedClrTypeInfo[] {
          new Google.Protobuf.Reflection.GeneratedClrTypeInfo(typeof(ProfileDataProtobuf), global::ProfileDataProtobuf.Parser, new[]{ "Id", "Gold", "Diamond", "MainMissionProgress", "AdsCount", "WeaponId", "HatId", "EquipId" }, null, null, null)
        }));
  }
  #endregion
}
#endregion

#pragma warning restore 1591, 0612, 3021
