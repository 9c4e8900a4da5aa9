/*
 * A pooled afterimage of a player. SetCollections loads a sprite collection for each body part,
 * and setSprite copies the current frame ids and facing. On each pool activation it records a
 * start time. Update then fades the sprites from startAlpha to zero over fadeTime while pushing
 * them along z, and returns the object to the pool. OnPoolDeactivate puts the child sprites back
 * at the local positions saved in Awake, so every reuse starts from the same layout.
 */
using UnityEngine;

public class PlayerTrailScript : MonoBehaviour, IPooledObject 
{
        tk2dSprite[] sprites;
        /// <summary>
        /// Local positions taken in Awake, before any z push, and restored on deactivation.
        /// </summary>
        Vector3[] spriteStartPositions;
        public float fadeTime = 0.1f;
        public float deltaZ = 0.2f;
        public float startAlpha = 0.7f;
        float startTime;
        Color currentCol = Color.gray;

        void Awake () 
        {
            sprites = GetComponentsInChildren<tk2dSprite>();
            spriteStartPositions = new Vector3[sprites.Length];
            for(int i = 0; i < sprites.Length; i++)
            {
                spriteStartPositions[i] = sprites[i].transform.localPosition;
            }
        }

        /// <summary>
        /// a_skin must contain the placeholder "xxx", which is swapped for each part name;
        /// "Skin_xxx" becomes "Skin_Torso", "Skin_Head" and so on. Each result must name a
        /// Resources prefab that carries tk2dSpriteCollectionData, and each part is set to sprite 0
        /// of it.
        /// </summary>
        public void SetCollections(string a_skin)
        {
            string torso = a_skin.Replace("xxx", "Torso");
            string head = a_skin.Replace("xxx", "Head");
            string legs = a_skin.Replace("xxx", "Legs");
            string shotgun = a_skin.Replace("xxx", "Shotgun");
            string jetpack = a_skin.Replace("xxx", "Jetpack");

            transform.Find("Sprite").GetComponent<tk2dSprite>().SetSprite(((GameObject)Resources.Load(torso)).GetComponent<tk2dSpriteCollectionData>(), 0);
            transform.FindChild("Sprite/Head/Sprite").GetComponent<tk2dSprite>().SetSprite(((GameObject)Resources.Load(head)).GetComponent<tk2dSpriteCollectionData>(), 0);
            transform.FindChild("Sprite/Legs/Sprite").GetComponent<tk2dSprite>().SetSprite(((GameObject)Resources.Load(legs)).GetComponent<tk2dSpriteCollectionData>(), 0);
            transform.FindChild("Sprite/Shotgun/Sprite").GetComponent<tk2dSprite>().SetSprite(((GameObject)Resources.Load(shotgun)).GetComponent<tk2dSpriteCollectionData>(), 0);
            transform.FindChild("Sprite/Jetpack/Sprite").GetComponent<tk2dSprite>().SetSprite(((GameObject)Resources.Load(jetpack)).GetComponent<tk2dSpriteCollectionData>(), 0);
        }

		/// <summary>
		/// Sprite ids are set on the collections SetCollections loaded, so that call has to come
		/// first.
		/// </summary>
		public void setSprite(bool a_flipX, int a_torsoSpriteId, int a_headSpriteId, int a_legsSpriteId, int a_shotgunSpriteId, int a_jetpackSpriteId)
		{
			transform.Find("Sprite").GetComponent<tk2dSprite>().spriteId = a_torsoSpriteId;
			transform.Find("Sprite").GetComponent<tk2dSprite>().FlipX = a_flipX;
			transform.FindChild("Sprite/Head/Sprite").GetComponent<tk2dSprite>().spriteId = a_headSpriteId;
			transform.FindChild("Sprite/Legs/Sprite").GetComponent<tk2dSprite>().spriteId = a_legsSpriteId;
			transform.FindChild("Sprite/Shotgun/Sprite").GetComponent<tk2dSprite>().spriteId = a_shotgunSpriteId;
			transform.FindChild("Sprite/Jetpack/Sprite").GetComponent<tk2dSprite>().spriteId = a_jetpackSpriteId;
		
			if(a_flipX)
			{
				transform.Translate(0.1f,0,0);// needed to correct rendering issue
			}
		}

        void Update()
        {
            float timeElapsed = Time.time-startTime;
            if(timeElapsed<fadeTime)
            {
                // The fade is linear. With startAlpha 0.7 and fadeTime 0.1, alpha is 0.35 at 0.05
                // s elapsed.
                currentCol.a = startAlpha*(1-timeElapsed/fadeTime); 
                foreach(tk2dSprite sprite in sprites)
                {
                    sprite.color = currentCol;
                    // Each frame moves by deltaZ*dt/fadeTime, so over the whole fade each sprite
                    // moves about deltaZ along z in total.
                    sprite.transform.Translate(0,0,deltaZ*Time.deltaTime/fadeTime);
                }
            }
            else
            {                
                // Once fadeTime has passed the trail hands itself back to the pool.
                PoolManager.instance.DestroyPooled(gameObject);
            }
        }
        
        public virtual void OnPoolActivate()
        {
            startTime = Time.time;
            // Shifts the whole trail by a tenth of deltaZ at the start, apart from the per-sprite
            // push in Update.
            transform.Translate(0,0,deltaZ/10);
            // Only alpha is reset; the RGB stays gray.
            currentCol.a = startAlpha;
        }
        
        public virtual void OnPoolDeactivate()
        {
            for(int i = 0; i < sprites.Length; i++)
            {
                sprites[i].transform.localPosition = spriteStartPositions[i];
            }
        }
}
