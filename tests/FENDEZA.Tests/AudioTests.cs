// Audio: clips read from StreamingAssets/Audio, played at the volumes of the saved config.
using System.IO;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace FENDEZA.Tests
{
    public class AudioTests
    {
        [Fact]
        public void ClickEffectAndMusicPlayAtTheConfigsVolumes()
        {
            Game.Fresh();
            Directory.CreateDirectory(Path.Combine(Game.Data, "Save"));
            GameConfigData config = new GameConfigData { soundVolume = 0.4, soundSourceVolume = 0.5, musicVolume = 0.6, musicSourceVolume = 0.5 };
            File.WriteAllText(Path.Combine(Game.Data, "Save", "GameConfig"), JsonMapper.ToJson(config));
            Game.Boot();
            Game.RunUntil(() => SceneManager.GetActiveScene().name == "Update");
            AudioSource[] sources = AudioController.I.GetComponents<AudioSource>();
            // The test expects the music source to be the first AudioSource on the controller and
            // the click source the second.
            AudioSource music = sources[0], effect = sources[1];

            bool ended = false;
            // The flag lets the loop below run until the first click's callback has run; the
            // second click is played without a callback.
            AudioController.I.PlayClickEffect(() => ended = true);
            AudioController.I.PlayClickEffect();
            AudioController.I.PlayBGM();
            Game.RunUntil(() => ended);

            Assert.Equal(new[] { "ButtonClick", "ButtonClick" }, effect.OneShots.ConvertAll(c => c.name));
            // 0.2 is the saved sound volume 0.4 times the sound source volume 0.5, and the music
            // below likewise expects 0.6 × 0.5 = 0.3.
            Assert.Equal(0.2f, effect.volume, 4);
            Assert.Equal("Music", music.clip.name);
            Assert.True(music.isPlaying && music.loop);
            Assert.Equal(0.3f, music.volume, 4);
        }
    }
}
