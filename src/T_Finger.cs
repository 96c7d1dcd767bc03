/*
 * Loops a ping-pong nudge of this object with iTween MoveBy over 0.6 s. StartEffect reads the
 * sprite's scale and the transform's rotation to choose a direction, shifts the object 16 units on
 * each axis and moves it by 16 per axis from there.
 */
using UnityEngine;

public class T_Finger : MonoBehaviour {

	tk2dSprite mSprite; 

	float mscaleX , mscaleY , mRotationZ;

	Vector3 mPosition;
	float mtime = 0.6f , minterval = 16f;

	iTween.LoopType looptype = iTween.LoopType.pingPong;
	iTween.EaseType easetype = iTween.EaseType.easeInSine;

	public void StartEffect()
	{
		mSprite = this.gameObject.GetComponent<tk2dSprite>();
		mscaleX= mSprite.scale.x;
		mscaleY= mSprite.scale.y;
		mPosition = this.gameObject.transform.localPosition;
		// This is the quaternion's z component, not an angle; any turn about z other than a whole
		// turn makes it non-zero.
		mRotationZ = this.gameObject.transform.localRotation.z;


		// Scale (1, 1) with no z turn starts at (x-16, y+16) and swings back to the start. Scale
		// (1, 1) with a z turn starts at (x-16, y-16) and moves by (+16, -16). X scale 1 with
		// another y scale starts at (x+16, y-16) and moves by (+16, +16). Any other x scale starts
		// at (x+16, y+16) and swings back.
		if(mscaleX == 1)
		{				
			if(mscaleY == 1)
			{
				if(mRotationZ != 0f)
				{
					this.gameObject.transform.localPosition =new Vector3 (mPosition.x - minterval , mPosition.y - minterval , mPosition.z ); 
					iTween.MoveBy( mSprite.gameObject , iTween.Hash("time" , mtime , "looptype" , looptype , "easetype" , easetype , "x" , minterval , "y" , -minterval ));
				}else{
					this.gameObject.transform.localPosition =new Vector3 (mPosition.x - minterval , mPosition.y + minterval , mPosition.z ); 
					iTween.MoveBy( mSprite.gameObject , iTween.Hash("time" , mtime , "looptype" , looptype , "easetype" , easetype , "x" , minterval , "y" , -minterval ));
				}

			}
			else
			{
				this.gameObject.transform.localPosition =new Vector3 (mPosition.x + minterval , mPosition.y - minterval , mPosition.z ); 
				iTween.MoveBy( mSprite.gameObject , iTween.Hash("time" , mtime , "looptype" , looptype , "easetype" , easetype , "x" , minterval , "y" , minterval ));
			}
		}
		else
		{
			this.gameObject.transform.localPosition =new Vector3 (mPosition.x + minterval , mPosition.y + minterval , mPosition.z ); 
			iTween.MoveBy( mSprite.gameObject , iTween.Hash("time" , mtime , "looptype" , looptype , "easetype" , easetype , "x" , -minterval , "y" , -minterval ));
		}

	}
}
