/*
 * Tracks the current run's points as a scene singleton, shows them every frame and saves them two
 * ways: a best score in PlayerPrefs and an entry appended to the binary high-score file.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using System.Collections.Generic;
using System;
using System.Linq;

public class Score : MonoBehaviour {

	private const string scoreString = "bestScore";

	private int score;
	private static Score instance = null;
	private int best;
	private Text text;
	private const float saveIntervalMax = 1f;
	private float saveInterval = 1f;
	private List<KeyValuePair<string, int>> highScore;

	public static Score Instance{
		get{ return instance; }
	}

	void Awake(){
		instance = this;
	}

	void Start () {
		score = 0;
		// GetInt returns 0 when the key is missing.
		best = PlayerPrefs.GetInt(scoreString);
		text = GetComponent<Text>();
		highScore = new List<KeyValuePair<string, int>>();
	}
	
	void Update () {
		text.text = "Score: "+score;
	}

	void AddPoints(int points){
		score += points;
	}

	public void ScoreMobKill(){
		AddPoints(10);
	}

	public void ScoreShapeKill(){
		AddPoints(75);
	}
	public void ScoreDead(){
		// Deaths subtract, so the score can drop below zero.
		AddPoints(-100);
	}

	public void SaveScoreInPrefs(){
		// Prefs change only when the run beats the stored best.
		if(best < score){
			PlayerPrefs.SetInt(scoreString, score);
			best = score;
		}
	}

	private void SaveScoreInList(){
		try{
			highScore = Deserialize(Constants.HIGH_SCORE_FILE_NAME);
		}catch(Exception e){
			print(e.Message);
			Debug.LogError("File does not exist: score.\nFile will be created.");
			// A missing or unreadable file starts an empty list, which the save below then
			// creates.
			highScore = new List<KeyValuePair<string, int>>();
		}
		for(int i = 0; i < highScore.Count; ++i){
			// The loop adds once and breaks, and the empty case below covers a zero-length list,
			// so exactly one ("name", score) entry is appended at the end, where GetScore reads
			// the current run.
			highScore.Add(new KeyValuePair<string, int>("name", score));
			break;
		}
		if(highScore.Count == 0)
			highScore.Add(new KeyValuePair<string, int>("name", score));
		SortList(highScore);
		SerializeObject(highScore, Constants.HIGH_SCORE_FILE_NAME);
	}

	public void SaveHighScore(){
		SaveScoreInList();
	}

	private void SerializeObject(List<KeyValuePair<string, int>> list, string fileName){
		new Serializer().SerializeObject(list, fileName);
	}

	private List<KeyValuePair<string, int>> Deserialize(string fileName){
		return new Deserializer().Deserialize(fileName);
	}

	private List<KeyValuePair<string, int>> SortList(List<KeyValuePair<string, int>> list){
		return list.OrderBy(i => i.Value).ToList();
	}

}
