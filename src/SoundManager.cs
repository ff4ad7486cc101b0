/*
 * Plays sound clips by id from an inspector-set table, using a growing pool of AudioSource
 * components on this object. PlayAudio reuses any source that is not playing and adds a new one
 * only when all are busy. StopAudio stops a source playing the matching clip.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour {

    public static SoundManager Instance;

    [SerializeField]
    List<AudioClipInfo> audios;

    [SerializeField]
    List<AudioSource> sources;

    void Awake ()
	{
		Instance = this;
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void PlayAudio(AudioId id,bool loop = false)
	{
        // A SoundSet pref of 1 mutes all new sounds, and the default 0 lets them play.
        int value = PlayerPrefs.GetInt("SoundSet",0);
        if(value == 1)
        {
            return;
        }
		if(sources == null)
		{
			sources = new List<AudioSource>();
		}
		// The first table entry with this id supplies the clip, so id must have an entry in
		// audios.
		AudioClipInfo info = audios.Find((clip)=>{
			return clip.id == id;
		});
		
		//获取可用的
		AudioSource source = sources.Find(item =>{
			return !item.isPlaying;
		});
		// When every pooled source is busy, or the pool is empty, the pool grows by one.
		if(source == null)
		{
			//没有可用的则创建新的
			source = this.gameObject.AddComponent<AudioSource>();
			//添加到池子
			sources.Add(source);
		}
		source.clip = info.clip;
		source.loop = loop;//是否循环
		source.Play();
	}

	public void StopAudio(AudioId id)
	{
		foreach(AudioSource source in sources)
		{
			if(source.isPlaying)
			{
                // Only the first playing source that uses this id's clip is stopped; other copies
                // keep playing.
                if(source.clip == audios.Find((clip)=>{
			return clip.id == id;
		    }).clip)
		        {
				    source.Stop();
			        break;
                }
			}
				
		}
	}
}
