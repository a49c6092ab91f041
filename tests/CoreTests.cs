/*
 * Round-trips data through the persistence and encryption helpers. A DataContract sample is
 * written encrypted to a file by FileModelPersistence and read back by ModelPersistence. Plain
 * strings then go through Encryption, and an object goes through JsonSerializerEncryptor.
 */
using System.IO;
using System.Runtime.Serialization;
using DRALAVO.Mims.Common;
using Xunit;

namespace DRALAVO.Tests
{
    public class CoreTests
    {
        /// <summary>
        /// Both properties are DataMembers, so both take part in serialization; the enum Mode
        /// checks that a non-string member survives the round trip too.
        /// </summary>
        [DataContract]
        public class Sample
        {
            [DataMember]
            public string Secret { get; set; }

            [DataMember]
            public UserAuthenticationMode Mode { get; set; }
        }

        [Fact]
        public void EncryptedFilesAndStringsRoundTrip()
        {
            using (var folder = new TestFolder())
            {
                var file = folder.File("sub/settings.xml");
                new FileModelPersistence().SerializeEncrypted(new Sample { Secret = "plain-secret", Mode = UserAuthenticationMode.OAuth }, file);
                // The raw file text must not contain the plain secret, which shows the stored
                // content is encrypted rather than readable XML.
                Assert.DoesNotContain("plain-secret", File.ReadAllText(file));
                var back = new ModelPersistence().DeserializeEncrypted<Sample>(file);
                Assert.Equal("plain-secret", back.Secret);
                Assert.Equal(UserAuthenticationMode.OAuth, back.Mode);
                // Reading a file that was never written gives null instead of throwing.
                Assert.Null(new ModelPersistence().DeserializeEncrypted<Sample>(folder.File("none.xml")));
            }

            var cipher = Encryption.Encrypt("pässword <&>");
            Assert.NotEqual("pässword <&>", cipher);
            Assert.Equal("pässword <&>", Encryption.Decrypt(cipher));
            // Null and empty strings stay distinct through encryption: null comes back as null,
            // and empty comes back as empty.
            Assert.Null(Encryption.Decrypt(Encryption.Encrypt(null)));
            Assert.Equal(string.Empty, Encryption.Decrypt(Encryption.Encrypt(string.Empty)));

            var encryptor = new JsonSerializerEncryptor();
            var json = encryptor.DecryptString<Sample>(encryptor.Encrypt(new Sample { Secret = "s", Mode = UserAuthenticationMode.Net }));
            Assert.Equal("s", json.Secret);
            Assert.Equal(UserAuthenticationMode.Net, json.Mode);
        }
    }
}
