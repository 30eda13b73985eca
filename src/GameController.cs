using System;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Starts a level from its record in Resources/Levels.xml: clones the snake, places the tube and
/// activates the level's object; ends it when the level is lost.
/// </summary>
public class GameController : MonoBehaviour
{
    public UIController m_uiController;
    public SoundPlayer m_soundPlayer;
    public Transform m_snake;
    public GameObject m_tube;
    /// <summary>
    /// One object per level, in level order, each inactive until its level is played. Starting a
    /// level puts a fresh copy of its object here for the next play, so each play starts as set up.
    /// </summary>
    public GameObject[] m_levels;

    public Transform _clonedSnake;
    public bool _isPlaying;

    private LevelsContainer _levelsContainer;
    private GameObject _playedLevel;

    void Awake()
    {
        TextAsset levels = Resources.Load<TextAsset>("Levels");
        _levelsContainer = (LevelsContainer)new XmlSerializer(typeof(LevelsContainer)).Deserialize(new StringReader(levels.text));
    }

    /// <summary>
    /// Starts level number `level`, the record with that Id, ending the level played before.
    /// </summary>
    public void StartLevel(int level)
    {
        if (_playedLevel)
        {
            _playedLevel.SetActive(false);
            Destroy(_playedLevel);
            Destroy(_clonedSnake.gameObject);
        }
        Level data = Array.Find(_levelsContainer.Levels, l => l.id == level);

        _clonedSnake = Instantiate(m_snake, ToVector(data.pos), Quaternion.Euler(ToVector(data.rot)));
        _clonedSnake.localScale = ToVector(data.scaleSnake);
        _clonedSnake.gameObject.SetActive(true);
        foreach (Collider collider in _clonedSnake.GetComponentsInChildren<Collider>())
        {
            collider.material.bounciness = data.bounce;
            collider.material.dynamicFriction = data.fricton;
        }

        m_tube.transform.position = ToVector(data.posTub);
        m_tube.transform.localScale = ToVector(data.scaleTub);

        _playedLevel = m_levels[level - 1];
        m_levels[level - 1] = Instantiate(_playedLevel, _playedLevel.transform.parent);
        _isPlaying = true;
        _playedLevel.SetActive(true);
        m_uiController.UIGame(true);
    }

    public void OnLevelLost()
    {
        m_soundPlayer.PlayError();
        m_uiController.UIGameResult(true);
    }

    /// <summary>
    /// Reads an "x,y,z" value of the level file.
    /// </summary>
    private static Vector3 ToVector(string value)
    {
        string[] parts = value.Split(',');
        return new Vector3(float.Parse(parts[0], CultureInfo.InvariantCulture), float.Parse(parts[1], CultureInfo.InvariantCulture), float.Parse(parts[2], CultureInfo.InvariantCulture));
    }
}
