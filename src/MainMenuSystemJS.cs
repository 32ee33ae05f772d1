/// <summary>
/// Runs the main menu from touch input. Each frame the play and games buttons turn red while the
/// first touch is over them and gray otherwise, and they act when that touch ends there. Play
/// schedules LevelSelect after half a second, which moves this menu to x 1000 and the level-select
/// GUI to x 0.
/// </summary>
[System.Serializable]
public class MainMenuSystemJS : UnityEngine.MonoBehaviour {
    public UnityEngine.GUITexture playButton;
    public UnityEngine.GUITexture gamesButton;
    public UnityEngine.Transform levelSelectGUI;

    public virtual void Start() {
        // Time scale persists across scene loads, so this restores normal speed if it was left
        // changed.
        UnityEngine.Time.timeScale = 1;
    }

    public virtual void Update() {
        if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape))
            if (this.transform.position.x == 0)
                UnityEngine.Application.Quit();
        if (UnityEngine.Input.touches.Length > 0) {
            if (this.playButton.HitTest(UnityEngine.Input.touches[0].position)) {
                this.playButton.color = UnityEngine.Color.red;
                if (UnityEngine.Input.touches[0].phase == UnityEngine.TouchPhase.Ended) {
                    this.playButton.color = UnityEngine.Color.gray;
                    // Invoke finds the method by name, so renaming LevelSelect breaks this without
                    // a compile error.
                    this.Invoke("LevelSelect", 0.5f);
                }
            } else {
                this.playButton.color = UnityEngine.Color.gray;
            }
            if (this.gamesButton.HitTest(UnityEngine.Input.touches[0].position)) {
                this.gamesButton.color = UnityEngine.Color.red;
                if (UnityEngine.Input.touches[0].phase == UnityEngine.TouchPhase.Ended) {
                    this.gamesButton.color = UnityEngine.Color.gray;
                    PlayHavenManager.instance.ContentRequest("more_games");
                }
            } else
                this.gamesButton.color = UnityEngine.Color.gray;
        }
    }

    public virtual void LevelSelect() {
        UnityEngine.Vector3 position = this.transform.position;
        // Escape in Update quits only while x is exactly 0, so this also turns that off.
        position.x = 1000;
        this.transform.position = position;
        UnityEngine.Vector3 guiPosition = this.levelSelectGUI.position;
        guiPosition.x = 0;
        this.levelSelectGUI.position = guiPosition;
    }

    public virtual void Main() {}
}
