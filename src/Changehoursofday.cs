/*
 * Runs a day–night cycle. currentTime, a 0–1 fraction of the day, advances each frame and yields
 * hour h and minute m, and these pick one of twelve two-hour bands. Each band sets the skybox
 * textures, the material's _Blend and the directional light's intensity. Start can restore a saved
 * time and sets first, so the next Update applies the current band even when currentmat already
 * matches; Update clears first at the end. The light and moon rotate with currentTime, and two
 * input buttons save the time under two sets of keys.
 */
using UnityEngine;
public class Changehoursofday : MonoBehaviour {
 public Material mat;
 public Transform directionalLight;
 /// <summary>
 /// Must hold at least 24 textures, used as six-face sets in slots 0–5, 6–11, 12–17 and 18–23.
 /// </summary>
 public Texture2D[] skyboxes;
 public Transform moon;
 /// <summary>
 /// Seconds of play per full cycle; at 2880 a whole day passes in 48 minutes.
 /// </summary>
 public float fullDay = 2880;
 public bool moj;
 [Range(0,1)]
 public float currentTime;
 [Range(0,1)]
 public float currentmat;
 public float h;
 public float m;
 bool first;
 void Start () {
    // Both saved key sets are read in this order, so when both flags are 1 the values under the
    // 1-suffixed keys win.
    if(PlayerPrefs.GetInt("Najato:")==1){
       h=PlayerPrefs.GetFloat("Hour:");
       m=PlayerPrefs.GetFloat("Minute:");
       currentTime=PlayerPrefs.GetFloat("Currenttime:");
       first=true;
    }
    if(PlayerPrefs.GetInt("Najato1:")==1){
       h=PlayerPrefs.GetFloat("Hour1:");
       m=PlayerPrefs.GetFloat("Minute1:");
       currentTime=PlayerPrefs.GetFloat("Currenttime1:");
       first=true;
    }
    // With no saved time, starts from set 0–5 blended toward set 18–23 at the inspector's
    // currentmat, the same state the noon band sets.
    if(PlayerPrefs.GetInt("Najato:")==0&&PlayerPrefs.GetInt("Najato1:")==0){
directionalLight.gameObject.GetComponent<Light>().intensity = 1f;
  mat.SetTexture("_FrontTex",skyboxes[0]);
  mat.SetTexture("_BackTex",skyboxes[1]);
  mat.SetTexture("_LeftTex",skyboxes[2]);
  mat.SetTexture("_RightTex",skyboxes[3]);
  mat.SetTexture("_UpTex",skyboxes[4]);
  mat.SetTexture("_DownTex",skyboxes[5]);

 mat.SetTexture("_FrontTex2",skyboxes[18]);
  mat.SetTexture("_BackTex2",skyboxes[19]);
  mat.SetTexture("_LeftTex2",skyboxes[20]);
  mat.SetTexture("_RightTex2",skyboxes[21]);
  mat.SetTexture("_UpTex2",skyboxes[22]);
  mat.SetTexture("_DownTex2",skyboxes[23]);

  mat.SetFloat("_Blend",currentmat);
  RenderSettings.skybox = mat;
    }
 }

 void Update () {
  
// h and m come from currentTime before it advances, so they trail by one frame; for example
// currentTime 0.3 gives h 7.2 and m 12.
h=24*currentTime;
m=60*(h-Mathf.Floor(h));
// A 0.02 s frame with fullDay 2880 adds about 0.0000069.
currentTime += Time.deltaTime / fullDay;
// When moj is set, no sky or light changes happen, but the rotation and saving below still run.
if(!moj){
// Only this band includes its lower bound, so h of exactly 0 lands here; the other bands start
// just above their even hour.
if(h>=0&&h<=2){
  if(currentmat!=0.8f||first){
  mat.SetTexture("_FrontTex",skyboxes[12]);
  mat.SetTexture("_BackTex",skyboxes[13]);
  mat.SetTexture("_LeftTex",skyboxes[14]);
  mat.SetTexture("_RightTex",skyboxes[15]);
  mat.SetTexture("_UpTex",skyboxes[16]);
  mat.SetTexture("_DownTex",skyboxes[17]);
  currentmat=0.8f;
  directionalLight.gameObject.GetComponent<Light>().intensity = 0f;
  mat.SetFloat("_Blend",currentmat);
  RenderSettings.skybox = mat;
  }
    }
   // This band writes _Blend every frame and updates currentmat afterwards, so at h 3.2 the
   // material still gets 0.6 and receives 0.4 on the next frame.
   if(h>2&&h<=4){
     if((h<3&&currentmat!=0.6f)||(h<3&&first)){currentmat=0.6f;}
     directionalLight.gameObject.GetComponent<Light>().intensity = 0f;
     mat.SetFloat("_Blend",currentmat);
           RenderSettings.skybox = mat;
      if((h>=3&&h<3.5f&&currentmat!=0.4f)||(h>=3&&h<3.5f&&first)){currentmat=0.4f;}
        else if(h>=3.5&&h<4f&&currentmat!=0.2f||h>=3.5&&h<4f&&first){currentmat=0.2f;}
   }
   
if(h>4&&h<=6){
   if(h<5&&currentmat!=0.5f||h<5&&first){
     currentmat=0.5f;
     mat.SetFloat("_Blend",currentmat);
     RenderSettings.skybox = mat;
   }
    // The check compares against skyboxes[17], the texture assigned to _DownTex2 just below, so
    // the swap to sets 0–5 and 12–17 runs once per entry into the band or when first is set.
    if(mat.GetTexture("_DownTex2")!=skyboxes[17]||first){
      mat.SetTexture("_FrontTex",skyboxes[0]);
      mat.SetTexture("_BackTex",skyboxes[1]);
      mat.SetTexture("_LeftTex",skyboxes[2]);
      mat.SetTexture("_RightTex",skyboxes[3]);
      mat.SetTexture("_UpTex",skyboxes[4]);
      mat.SetTexture("_DownTex",skyboxes[5]);

   mat.SetTexture("_FrontTex2",skyboxes[12]);
  mat.SetTexture("_BackTex2",skyboxes[13]);
  mat.SetTexture("_LeftTex2",skyboxes[14]);
  mat.SetTexture("_RightTex2",skyboxes[15]);
  mat.SetTexture("_UpTex2",skyboxes[16]);
  mat.SetTexture("_DownTex2",skyboxes[17]);
      directionalLight.gameObject.GetComponent<Light>().intensity = 1f;
    }
    if((h>=5&&currentmat!=0.6f)||(h>=5&&first)){
      mat.SetFloat("_Blend",currentmat);
      RenderSettings.skybox = mat;
      currentmat=0.6f;
    }
}
if(h>6&&h<=8){
        if(currentmat!=0.55f||first){
        currentmat=0.55f;
        directionalLight.gameObject.GetComponent<Light>().intensity = 1f;
                mat.SetFloat("_Blend",currentmat);
          RenderSettings.skybox = mat;
        }
}

if(h>8&&h<=10){
        if(currentmat!=0.4f||first){
        currentmat=0.4f;
        directionalLight.gameObject.GetComponent<Light>().intensity = 1f;
                mat.SetFloat("_Blend",currentmat);
          RenderSettings.skybox = mat;
        }
}

if(h>10&&h<=12){
        if(currentmat!=0.25f||first){
        currentmat=0.25f;
        directionalLight.gameObject.GetComponent<Light>().intensity = 1f;
                mat.SetFloat("_Blend",currentmat);
          RenderSettings.skybox = mat;
        }
}

if(h>12&&h<=14){
        if(currentmat!=0f||first){
        currentmat=0f;
        directionalLight.gameObject.GetComponent<Light>().intensity = 1f;
         mat.SetTexture("_FrontTex",skyboxes[0]);
  mat.SetTexture("_BackTex",skyboxes[1]);
  mat.SetTexture("_LeftTex",skyboxes[2]);
  mat.SetTexture("_RightTex",skyboxes[3]);
  mat.SetTexture("_UpTex",skyboxes[4]);
  mat.SetTexture("_DownTex",skyboxes[5]);

 mat.SetTexture("_FrontTex2",skyboxes[18]);
  mat.SetTexture("_BackTex2",skyboxes[19]);
  mat.SetTexture("_LeftTex2",skyboxes[20]);
  mat.SetTexture("_RightTex2",skyboxes[21]);
  mat.SetTexture("_UpTex2",skyboxes[22]);
  mat.SetTexture("_DownTex2",skyboxes[23]);
                mat.SetFloat("_Blend",currentmat);
          RenderSettings.skybox = mat;
        }
}

if(h>14&&h<=16){
        if(currentmat!=0.3f||first){
        currentmat=0.3f;
        directionalLight.gameObject.GetComponent<Light>().intensity = 1f;
                mat.SetFloat("_Blend",currentmat);
          RenderSettings.skybox = mat;
        }
}

if(h>16&&h<=18){
        if(currentmat!=0.45f||first){
        currentmat=0.45f;
        directionalLight.gameObject.GetComponent<Light>().intensity = 1f;
                mat.SetFloat("_Blend",currentmat);
          RenderSettings.skybox = mat;
        }
}

if(h>18&&h<=20){
    if((h<19&&currentmat!=0.6f)||(first&&h<19)){currentmat=0.6f;}
     directionalLight.gameObject.GetComponent<Light>().intensity = 1f;
     mat.SetFloat("_Blend",currentmat);
           RenderSettings.skybox = mat;
      if((h>=19&&h<19.5f&&currentmat!=0.7f)||(h>=19&&h<19.5f&&first)){currentmat=0.7f;}
   }
   
// Evening swap: the front textures become set 18–23 and the second set 6–11 with the light off;
// the check against skyboxes[11] makes it run once per entry.
if(h>20&&h<=22){
   if((h<21&&currentmat!=0.2f)||(first&&h<21)){
     currentmat=0.2f;
     mat.SetFloat("_Blend",currentmat);
     RenderSettings.skybox = mat;
   }
    if(mat.GetTexture("_DownTex2")!=skyboxes[11]||first){
      mat.SetTexture("_FrontTex",skyboxes[18]);
      mat.SetTexture("_BackTex",skyboxes[19]);
      mat.SetTexture("_LeftTex",skyboxes[20]);
      mat.SetTexture("_RightTex",skyboxes[21]);
      mat.SetTexture("_UpTex",skyboxes[22]);
      mat.SetTexture("_DownTex",skyboxes[23]);

   mat.SetTexture("_FrontTex2",skyboxes[6]);
  mat.SetTexture("_BackTex2",skyboxes[7]);
  mat.SetTexture("_LeftTex2",skyboxes[8]);
  mat.SetTexture("_RightTex2",skyboxes[9]);
  mat.SetTexture("_UpTex2",skyboxes[10]);
  mat.SetTexture("_DownTex2",skyboxes[11]);
      directionalLight.gameObject.GetComponent<Light>().intensity = 0f;
    }
    if((h>=21&&currentmat!=0.5f)||(h>=21&&first)){
      mat.SetFloat("_Blend",currentmat);
      RenderSettings.skybox = mat;
      currentmat=0.5f;
    }
}    
  
if(h>22&&h<=24){
   if((h<23&&currentmat!=0.8f)||(h<23&&first)){
     directionalLight.gameObject.GetComponent<Light>().intensity = 0f;
     mat.SetFloat("_Blend",currentmat);
     RenderSettings.skybox = mat;
      currentmat=0.8f;
    }
     if((h>=23&&currentmat!=1f)||(h>=23&&first)){
      currentmat=1f;
       directionalLight.gameObject.GetComponent<Light>().intensity = 0f;
      mat.SetFloat("_Blend",currentmat);
     RenderSettings.skybox = mat;
    }
}
}
// Wraps the cycle: reaching 1 starts a new day at 0, and a negative value is also reset to 0.
if(currentTime >= 1f)
{
  currentTime = 0f;
}
else if(currentTime < 0f)
{
  currentTime = 0f;
}
// Pitch is currentTime×360−90, so the light sits at 0° at 6:00 (0.25) and at 90°, pointing
// straight down, at noon (0.5).
directionalLight.localRotation = Quaternion.Euler((currentTime * 360f) - 90, 170f, 0);
moon.rotation = Quaternion.Euler((currentTime * 360f) , 180 , 0);
// Saves under the unsuffixed keys that Start reads when "Najato:" is 1; nothing in this code sets
// that flag.
if(CnControls.CnInputManager.GetButtonDown("Saves")){
  PlayerPrefs.SetFloat("Hour:",h);
  PlayerPrefs.SetFloat("Minute:",m);
  PlayerPrefs.SetFloat("Currenttime:",currentTime);
  PlayerPrefs.Save();
}
// The same save, made under the 1-suffixed keys that Start reads when "Najato1:" is 1.
if(CnControls.CnInputManager.GetButtonDown("Savesd")){
   float hf=h;
  float mf=m;
  float currentTimef=currentTime;
  PlayerPrefs.SetFloat("Hour1:",hf);
  PlayerPrefs.SetFloat("Minute1:",mf);
  PlayerPrefs.SetFloat("Currenttime1:",currentTimef);
  PlayerPrefs.Save();
}
// Cleared only after a full pass, so the band matching the loaded hour is forced exactly once.
if(first){first=false;}
 }
}
