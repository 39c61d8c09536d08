using UnityEngine;

/// <summary>
/// A cat nest on bg_map, maojiao1 … maojiao5: shown once opened, hidden while a match runs, with its
/// own sound.
/// </summary>
public class MaoJiao : MonoBehaviour {

    public bool isInit;

    public void initMaojiao() {
        // maojiaoN plays SoundName.maojiao(N-1).
        int num = int.Parse(gameObject.name.Replace("maojiao", ""));
        gameObject.GetComponent<AudioSource>().clip = SoundManager.Instance.clips[(int)SoundName.maojiao0 + num - 1];
        isInit = true;
    }

    public void open() {
        gameObject.SetActive(true);
    }

    public void cloce() {
        gameObject.SetActive(false);
    }

    public void play() {
        gameObject.GetComponent<AudioSource>().Play();
    }
}
