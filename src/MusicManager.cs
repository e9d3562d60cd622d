using UnityEngine;

/**
 * This script manages music playing to changing music with simple key inputs
 * There has to be a measure counter to avoid abrupt change in beats.
 * User can change from music to music, clips only switch on their measures
 * A second source plays a scratch on top of the original music.
 */ 

public class MusicManager : MonoBehaviour {
	
	//There is a source for the music and a source for the scratch
	[Header("Audio Sources")]
	[Tooltip ("The audio source that will play the music")]
	public AudioSource m_source;
	[Tooltip ("The source that will play the scratch sound")]
	public AudioSource m_scratchSource;
	
	//Select the clips on the live editor
	[Header("Music Clips")]
	public AudioClip m_clipEmpty;
	public AudioClip m_clipGroove;
	public AudioClip m_clipHipHop;
	public AudioClip m_clipDisco;
	public AudioClip m_scratch;
	
	//Possible states for the music player
	public enum Music_State {State_Empty, State_Groove, State_Disco, State_HipHop};
	
	//Current music playing
	private Music_State m_state;
	
	//Counting global measures, or "ticks", so that changing music can happen only on measures
	private float m_lastMeasure;
	//Number of measures of the music
	private float m_numberOfMeasuresHipHop;
	private float m_numberOfMeasuresGroove;
	private float m_numberOfMeasuresDisco;
	private float m_numberOfMeasuresEmpty;
	//The next clip to be played, waiting for a measure start
	private AudioClip m_nextClip;
	
	//The counter counting time passed for splitting beats.
	private float m_measureCounter;
	//Set to true to start counting pausing the music
	private bool m_changingMusic;
	//Turn to false to stop counting (be sure there are no end of beats / measures)
	private int m_canChange;

	private ProgressBar m_progressBar;
	
	//Number of measures cut off at the end of each clip before looping
	public int m_cutEmptyOff = 2;
	public int m_cutGrooveOff = 2;
	public int m_cutHipHopOff = 2;
	public int m_cutDiscoOff = 2;

	/// <summary>
	/// Length of one measure in seconds; every beat and loop computation divides or multiplies by
	/// it.
	/// </summary>
	private float m_measure = 1.714f;
	private float m_tockTimeCounter;
	/// <summary>
	/// Not read by any method; the per-clip m_cut*Off values are used instead.
	/// </summary>
	private int m_cutOff = 2;

	/**
	 * This function is called when the object becomes enabled and active.
	 * This function is used to initialize all the elements and check their existance.
	 */ 
	void Start () {
		m_progressBar = (ProgressBar)FindObjectOfType(typeof(ProgressBar));
		//Make sure every source is there
		if (m_source == null || m_scratchSource == null)
		{
			Debug.LogError("PERSONNAL : You did not set the sources for the music manager");
		}
		//Make sure every music is there
		if (m_clipDisco == null || m_clipEmpty == null || m_clipGroove == null || m_clipHipHop == null)
		{
			Debug.LogError("PERSONNAL : You did not set the clips for the music manager");
		}
		
		//my beat is 1.714s (see Audacity's beat finder)
		m_measureCounter = m_measure; //cheesy way to avoid having a change right on the start
		
		//Start with an empty context
		m_state = Music_State.State_Empty;
		m_source.clip = m_clipEmpty;
		m_source.Play();
		
		//The number of measures is pretty straight forward. Be sure to have a size that fits the music
		//Use a multiple of 4 not to spend time finding it. instead, use the cutoff period (ok i cheat)
		m_numberOfMeasuresDisco = m_clipDisco.length / m_measure;
		m_numberOfMeasuresGroove = m_clipGroove.length / m_measure;
		m_numberOfMeasuresHipHop = m_clipHipHop.length / m_measure;
		m_numberOfMeasuresEmpty = m_clipEmpty.length / m_measure;
	}
	
	/**
	 * When the user presses a key, ready to change music at next measure
	 * Plays the music on the measure and loops on the number of measures
	 * 
	 */
	void Update () {
		//On key pressed, change music
		if(Input.GetKey(KeyCode.A) && m_state != Music_State.State_Groove && m_changingMusic==false && m_canChange==1)
		{
			m_changingMusic = true;
			m_canChange = 0;
			m_nextClip = m_clipGroove;
			// Only the disco key calls Reverse; every other track restores the normal direction.
			GetComponent<GameManagerScript>().UnReverse();
		}
		else if(Input.GetKey(KeyCode.Z) &&  m_state != Music_State.State_Disco && m_changingMusic==false && m_canChange==1)
		{
			m_changingMusic = true;
			m_canChange = 0;
			m_nextClip = m_clipDisco;
			GetComponent<GameManagerScript>().Reverse();
		}
		else if(Input.GetKey(KeyCode.E) && m_state != Music_State.State_HipHop && m_changingMusic==false && m_canChange==1)
		{
			m_changingMusic = true;
			m_canChange = 0;
			m_nextClip = m_clipHipHop;
			GetComponent<GameManagerScript>().UnReverse();
		}
		else if(Input.GetKey(KeyCode.R) && m_state != Music_State.State_Empty && m_changingMusic==false && m_canChange==1)
		{
			m_changingMusic = true;
			m_canChange = 0;
			m_nextClip = m_clipEmpty;
			GetComponent<GameManagerScript>().UnReverse();
		}
		
		if(m_changingMusic == true)
		{
			//If the key has been pressed, looks if the measure counter is big enough to change music
			ChangeMusic();
		}
		
		//Count measures of the music played
		if(m_source.timeSamples>=m_source.clip.frequency*m_measureCounter)
		{
			//Counting global game elements / elements
			//BLOOOOOOOONG			
			m_measureCounter+=m_measure;
			// Caps m_canChange at 1 so a single tick re-arms the key inputs.
			if(m_canChange<1)
			{
				m_canChange++;
			}
			this.GetComponent<GameManagerScript>().Tick(m_state);
			m_progressBar.Launch(m_measure);
			// Restarting the tock timer on each tick makes Tock fire a quarter measure after the
			// beat.
			m_tockTimeCounter = 0;
		}

		MusicLoop ();
		
		//Count time after Tick for Tock function
		//BLLAAAAAAAAAAAAAAAAAAAAAAAAAAAANG
		if(m_tockTimeCounter < m_measure/4)
		{
			m_tockTimeCounter+=Time.deltaTime;
			// Tock is called once, on the frame that passes a quarter measure after the tick.
			if(m_tockTimeCounter >= m_measure/4)
			{
				GetComponent<GameManagerScript>().Tock();
			}
		}
	}
	
	/**
	 * When measureCounter is at its maximum value, resets everything and loops
	 */ 
	void MusicLoop()
	{
		if(!m_source.isPlaying)
		{
			//if nothing is playing on m_source, play from the beginning
			m_source.Stop();
			m_source.Play();
			// A restart from the beginning must also reset the counter, or no further ticks would
			// fire.
			m_measureCounter = m_measure;
			Debug.Log("Music Finished");
		}
		switch (m_state)
		{
		case Music_State.State_Disco :
			// Loops early, dropping the last cut-off measures; for example 16 measures with cut 2
			// restarts on reaching measure 14.
			if(m_measureCounter/m_measure >= m_numberOfMeasuresDisco - m_cutDiscoOff)
			{
				//returns to first measure
				m_source.timeSamples = 0;
				m_measureCounter = m_measure;
			}
			break;
		case Music_State.State_HipHop :
			if(m_measureCounter/m_measure >= m_numberOfMeasuresHipHop - m_cutHipHopOff)
			{
				//returns to first measure
				m_source.timeSamples = 0;
				m_measureCounter = m_measure;
			}
			break;
		case Music_State.State_Groove :
			if(m_measureCounter/m_measure >= m_numberOfMeasuresGroove - m_cutGrooveOff)
			{
				//returns to first measure
				m_source.timeSamples = 0;
				m_measureCounter = m_measure;
			}
			break;
		case Music_State.State_Empty :
			if(m_measureCounter/m_measure >= m_numberOfMeasuresEmpty - m_cutEmptyOff)
			{
				//returns to first measure
				m_source.timeSamples = 0;
				m_measureCounter = m_measure;
			}
			break;
		}
	}
	
	/**
	 * Change music when correct measure
	 * There is a start check to be sure the scratch played correctly
	 */ 
	void ChangeMusic()
	{
		//you can also check if there are beats, but i'd rather have the scratch
		if(m_source.timeSamples > m_source.clip.frequency * m_measureCounter)
		{
			//play a scratch on top of the music
			//hey, music man makes their clips sound haaaardcore
			//you better set a 10 second cut on each end
			m_scratchSource.clip = m_scratch;
			m_scratchSource.Play();
			
			//If searching for measures, you're out
			//also: do a measure counter everytime a key is pressed
			m_lastMeasure=m_measureCounter;
			
			//Get ready for the measure to resume the computation
			if(m_nextClip == m_clipDisco){
				// Groove, disco and hip hop resume at the same measure position in the new clip,
				// keeping the beat continuous.
				m_measureCounter = m_lastMeasure;
				m_state = Music_State.State_Disco;
			}
			else if(m_nextClip == m_clipGroove){
				m_measureCounter = m_lastMeasure;
				m_state = Music_State.State_Groove;
			}
			else if(m_nextClip == m_clipHipHop){
				m_measureCounter = m_lastMeasure;
				m_state = Music_State.State_HipHop;
			}
			else{
				//Back to measure 1
				m_measureCounter = m_measure;
				m_state = Music_State.State_Empty;
			}
			
			//Play the next clip / You _do_ want to change clip
			m_source.Stop();
			m_source.clip = m_nextClip;
			
			//resume playing on the measure
			if(Mathf.RoundToInt(m_measureCounter * m_source.clip.frequency) > m_source.clip.samples)
			{
				m_source.timeSamples = 0;
			}
			else{
				m_source.timeSamples = Mathf.RoundToInt(m_measureCounter * m_source.clip.frequency);
			}
			m_source.Play();
			
			//reinitialise the changing variables for further use
			m_changingMusic = false;
			// Blocks further key changes until the next measure tick.
			m_canChange = 0;
			
		}

	}
}
