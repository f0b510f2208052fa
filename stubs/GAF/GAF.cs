// Stand-in for GAF: a small working replacement for a movie clip that plays its frames in turn at its
// frame rate; nothing is drawn.
using GAFInternal.Core;
using UnityEngine;

namespace GAFInternal.Core {
  public enum GAFWrapMode { Once, Loop }

  public interface IGAFMovieClip {
    void setAnimationWrapMode(GAFWrapMode mode);
    void stop();
    void gotoAndStop(uint frameNumber);
    void gotoAndPlay(uint frameNumber);
  }
}

namespace GAF.Assets {
  /// <summary>Plays from the start when the scene loads; stops on its last frame in Once, wraps in Loop.</summary>
  public class GAFMovieClip : MonoBehaviour, IGAFMovieClip {
    public uint frameCount = 1;
    public float frameRate = 30;
    public uint currentFrame { get; private set; } = 1;
    GAFWrapMode wrapMode = GAFWrapMode.Loop;
    bool playing = true;
    float frameTime;

    public void setAnimationWrapMode(GAFWrapMode mode) { wrapMode = mode; }

    public void stop() { playing = false; }

    public void gotoAndStop(uint frameNumber) {
      currentFrame = frameNumber;
      playing = false;
    }

    public void gotoAndPlay(uint frameNumber) {
      currentFrame = frameNumber;
      frameTime = 0;
      playing = true;
    }

    void Update() {
      if (!playing) return;
      for (frameTime += Time.deltaTime; frameTime >= 1 / frameRate && playing; frameTime -= 1 / frameRate) {
        if (currentFrame < frameCount) currentFrame++;
        else if (wrapMode == GAFWrapMode.Loop) currentFrame = 1;
        else playing = false;
      }
    }
  }
}
