/*
 * Records the last 300 frames (10 seconds at 30 per second) of match state in ring buffers for
 * replay. setFrame stores positions, animation and effect states and ball data at the slot given
 * by the shared static count, then advances it. The getters take an offset from that slot. Net
 * collisions go into static arrays at the same count, so they belong to the frame stored next.
 * count and the net arrays are shared by all instances.
 */
using UnityEngine;


public class Replay {
	private const   int framesPerSecond=30;
    private const   int secondsReplay = 10;
    private static  int slotCount = framesPerSecond * secondsReplay;

	private	float[][]	frames=new float[slotCount][];

	int[][]	    animationStates=new int[slotCount][];
    int[][]     effectsStates=new int[slotCount][];
    float[]     animatorSpeed=new float[slotCount];
    int[]       ballFX=new int[slotCount];
    int[]       playerHasBall = new int[slotCount];
	/// <summary>
	/// Each slot starts as a copy of the initial frame, so playback before 300 frames are recorded
	/// shows that frame. initFrame needs 111 values and the two state arrays need 25 each. This
	/// also allocates the static net slots that setColisionNet writes to, so a Replay must exist
	/// first.
	/// </summary>
	public	Replay(float[] initFrame, int[] initAnimState, int[] initEffects)
	{
		for(int i=0;i<slotCount;i++) 	
		{
			frames[i]=new float[111];
			animationStates[i]=new int[25];
            effectsStates[i]=new int[25];
            animatorSpeed[i]=1.0f;
            ballFX[i] = -1;
            playerHasBall[i] = -1;
			System.Array.Copy(initFrame,frames[i],111);
			System.Array.Copy(initAnimState,animationStates[i],25);
            System.Array.Copy(initEffects,effectsStates[i],25);

            centerPlaneV[i] = new Vector4[2];
            magnitudeV[i]=10.0f;
            localV[i] = -1;
		}
	}

	/// <summary>
	/// Defines the collision because of net
	/// </summary>
    private static  Vector4[][] centerPlaneV = new Vector4[slotCount][];
    private static  float[]     magnitudeV = new float[slotCount];
	private static  int[]		localV=new int[slotCount];
    private static bool cleaned=true;

    private static int count=0;
    public static void setColisionNet(bool local, Vector4 center, Vector4 plane, float magnitude)
    {
        int actual = count % slotCount;
        if (local)
        {
            localV[actual]=1;
            magnitudeV[actual] = magnitude;
            centerPlaneV[actual][0] = center;
            centerPlaneV[actual][1] = plane;
        }
        else
        {
            localV[actual]=0;
            magnitudeV[actual] = magnitude;
            centerPlaneV[actual][0] = center;
            centerPlaneV[actual][1] = plane;
        }
		cleaned=false;
    }

    /// <summary>
    /// Marks every net slot unused with -1; cleaned skips repeat calls until setColisionNet records
    /// again.
    /// </summary>
    public static void freeReplay()
    {
		if(cleaned) return;
		cleaned=true;
        for (int i = 0; i < slotCount; i++) {
            localV[i]=-1;
        }

    }

    public float[]	getFrame(int num)
	{	
		// Offset 0 is the oldest slot, the one setFrame overwrites next. With count 5, getFrame(0)
		// reads slot 5 and getFrame(299) reads slot 4, the newest.
		num=(count+num)%slotCount;
		return(frames[num]);
	}

    public int[] getAnimState(int num)
    {
        num = (count + num) % slotCount;
        return (animationStates[num]);
    }

    public int[] getEffectState(int num)
    {
        num = (count + num) % slotCount;
        return (effectsStates[num]);
    }

    public float getAnimationSpeed(int num)
    {
        num = (count + num) % slotCount;
        return (animatorSpeed[num]);
    }

    public int getBallFX(int num)
    {
        num = (count + num) % slotCount;
        return (ballFX[num]);
    }

    public int getPlayeHasBall(int num)
    {
        num = (count + num) % slotCount;
        return (playerHasBall[num]);
    }
	public static	int GetMagicNumber()
	{
		return slotCount;
	}
	public int	size()
	{
		return slotCount;
	}

    public void setFrame(float[] frame, int[] animState, int[] effects, float _animSpeed, int _ballFX, int _player_has_ball)
	{
        System.Array.Copy(frame, frames[count % slotCount], 111);
		System.Array.Copy(animState,animationStates[count%slotCount],25);
        System.Array.Copy(effects, effectsStates[count % slotCount], 25);
        animatorSpeed[count % slotCount] = _animSpeed;
        ballFX[count % slotCount] = _ballFX;
        playerHasBall[count % slotCount] = _player_has_ball;
		count=(count+1)%slotCount;
        
	}


}
