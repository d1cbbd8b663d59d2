/*
 * Animates a spec bar made of a slider fill with glow and particles, a grade sprite and an FIA
 * sprite. Each updateSpecBar call builds a fresh HOTween sequence. Without a spec change it tweens
 * the slider to the target with a glow pulse and particle emission. With a spec change it fades
 * the sprites out, and at 1.5 s swapSpecAfter resets the slider and sets the grade sprite before
 * everything fades back in. swapSpec runs a separate fade-out, swap and fade-in of the grade
 * sprite through _newSpec, with grades 0 to 6 shown as F to S.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class CarSpecBar : MonoBehaviour
{
	public float temp;
	
	public UISprite SpecSprite;
	public UISlider slider;
	
	public UISprite SliderFront;
	public UISprite Glow;
	public UISprite GlowThumb;
	public UISprite FIA;
	public Transform thumbTrans;
	public Transform EmitTrans;
	
	public ParticleEmitter emitter;
	public ParticleSystem pfx;
	public UISprite SpecGlow;
	public UISprite FIAGlow;
	
	public Transform FIAScaler;
	
	
	public enum state{Closed,Moving,Open}
	public state _state = state.Closed;
	
	Sequence sequence;
	Sequence SpecSequence;
	
	int _newSpec;
	
	int tempSpec;
	
	
	
	// Use this for initialization
	void Start ()
	{
		// Glows start black; the update sequences raise them to white and bring them back.
		Glow.color = Color.black;
		GlowThumb.color = Color.black;
		FIAGlow.color = Color.black;
		SpecGlow.color = Color.black;
		
		emitter.emit = false;
		
		sequence = new Sequence( 
            new SequenceParms()
                .AutoKill( false ) );
		
		// Update also reads thumbTrans to place the emitter, so the slider and particles share one
		// transform.
		slider.thumb = thumbTrans;
		
	}
	
	public void updateSpecBar (float target, bool updateSpec, int specNumber) 
	{
		// Kept in a field because swapSpecAfter runs as a parameterless tween callback.
		tempSpec = specNumber;
		
		// Each call replaces the field without AutoKill(false); the earlier sequence is not
		// stopped here.
		sequence = new Sequence( 
            new SequenceParms());
	
		// In the spec branch target is not used; swapSpecAfter sets the slider to 0 instead.
		if(!updateSpec)
		{
			// The slider moves from 1.0 to 1.8 s, with particle emission switched on at its start
			// and off at its end.
			sequence.Insert( 1f, HOTween.To( slider,0.8f, 
	            new TweenParms()
	                .Prop( "sliderValue", target )
	                .Ease( EaseType.EaseOutExpo ) 
	                .OnStart ( EmitterOn )
					.OnComplete ( EmitterOff )			
				)); 
			
			
			sequence.Insert( 0f, HOTween.To( Glow, 1.2f, 
			    new TweenParms()
			        .Prop( "color", Color.white )
			        .Ease( EaseType.Linear ) 	));
			
			sequence.Insert( 1, HOTween.To( GlowThumb, 0.6f, 
			    new TweenParms()
			        .Prop( "color", Color.white )
			        .Ease( EaseType.Linear ) 	));
			
			// Append starts at the current end, 1.8 s, so Glow darkens from 1.8 to 3.0 s.
			sequence.Append( HOTween.To( Glow, 1.2f, 
			    new TweenParms()
			        .Prop( "color", Color.black )
			        .Ease( EaseType.Linear ) 	));
			
			// duration is now 3.0, so GlowThumb darkens from 2.4 to 3.6 s, ending 0.6 s after
			// Glow.
			sequence.Insert( sequence.duration - 0.6f, HOTween.To( GlowThumb, 1.2f, 
			    new TweenParms()
			        .Prop( "color", Color.black )
			        .Ease( EaseType.Linear ) 	));
		}
		else
		{
		
			sequence.Insert( 0f, HOTween.To( SliderFront,1.5f, 
			    new TweenParms()
			        .Prop( "color", Color.clear )
			        .Ease( EaseType.EaseOutExpo ) )); 
			
			pfx.Play ();
			
			// Its OnComplete fires at 1.5 s while the sprite is fully clear, so swapSpecAfter
			// swaps it unseen.
			sequence.Insert( 0f, HOTween.To( SpecSprite,1.5f, 
			    new TweenParms()
			        .Prop( "color", Color.clear )
			        .Ease( EaseType.Linear )
			        .OnComplete ( swapSpecAfter )
				)); 
			
			// From 1.5 to 3.0 s the new grade fades back in, alongside SliderFront below.
			sequence.Insert( 1.5f, HOTween.To( SpecSprite,1.5f, 
			    new TweenParms()
			       .Prop( "color", Color.white )
			        .Ease( EaseType.Linear )
							)); 
			
			// SpecGlow and Glow rise over 0 to 1.5 s, then fall over 1.5 to 4.1 s.
			sequence.Insert( 0, HOTween.To( SpecGlow, 1.5f, 
			    new TweenParms()
			        .Prop( "color", Color.white )
			        .Ease( EaseType.Linear )
					)); 
			
			sequence.Insert( 1.5f, HOTween.To( SpecGlow, 2.6f, 
			    new TweenParms()
			        .Prop( "color", Color.black )
			        .Ease( EaseType.Linear )
					)); 
			
			sequence.Insert( 0, HOTween.To( Glow,1.5f, 
			    new TweenParms()
			        .Prop( "color", Color.white )
			        .Ease( EaseType.Linear )
							)); 
			
			sequence.Insert( 1.5f, HOTween.To( Glow,2.6f, 
			    new TweenParms()
			        .Prop( "color", Color.black )
			        .Ease( EaseType.Linear )
					)); 
			
			sequence.Insert( 1.5f, HOTween.To( SliderFront,1.5f, 
			    new TweenParms()
			        .Prop( "color", Color.white )
			        .Ease( EaseType.EaseInExpo )
					)); 
			
		}
		
		sequence.Play ();
	}
	
	void EmitNow ()
	{
	}
	
	void EmitterOn ()
	{
		emitter.emit = true;
	}
	void EmitterOff ()
	{
		emitter.emit = false;
	}
	
	
	
	
	// Update is called once per frame
	void Update () {
		
		// Keeps the emitter 130 units back along z from the thumb each frame so particles follow
		// the slider.
		EmitTrans.localPosition = thumbTrans.localPosition + Vector3.back * 130;
		
	}
	
	void setOpen ()
	{
		_state = state.Open;
	}
	void setClosed ()
	{
		print ("setClosed");
		_state = state.Closed;
	}
	public void Show ()
	{
		
	}

	public void Hide ()
	{
		
		print ("CarSpecBar CarSpecBar Hide");
	}
	
	IEnumerator ReShow ()
	{
		while(_state != state.Closed)
		{
			yield return null;
		}
	}
	
	public void updateInfo ()
	{
		
	}
	
	/// <summary>
	/// Sets the grade sprite at once; grade 0 also hides FIA, other grades leave its color as is,
	/// and numbers outside 0 to 6 change nothing.
	/// </summary>
	public void setSpec (int number)
	{
		
		switch(number) 
		{
            case 0: SpecSprite.spriteName = "CarSpec_F"; FIA.color = Color.clear ; break; //FIrst
            case 1: SpecSprite.spriteName = "CarSpec_E"; break;
            case 2: SpecSprite.spriteName = "CarSpec_D"; break;
            case 3: SpecSprite.spriteName = "CarSpec_C"; break;
            case 4: SpecSprite.spriteName = "CarSpec_B"; break;
            case 5: SpecSprite.spriteName = "CarSpec_A"; break;
            case 6: SpecSprite.spriteName = "CarSpec_S"; break;
		}
		
	}
	
	/// <summary>
	/// SpecSprite and FIA fade out from 0.25 to 1.0 s, and swapSpecNow changes the sprite at that
	/// moment.
	/// </summary>
	public void swapSpec (int newSpec)
	{
		
		_newSpec = newSpec;
		
		SpecSequence = new Sequence( 
            new SequenceParms()
                .AutoKill( false ) );
		
		
		
		SpecSequence.Insert( 0.25f, HOTween.To( SpecSprite,0.75f, 
            new TweenParms()
                .Prop( "color", Color.clear )
                .Ease( EaseType.EaseInOutExpo )
                .OnComplete( swapSpecNow ))); 
		
		SpecSequence.Insert( 0.25f, HOTween.To( FIA,0.75f, 
            new TweenParms()
                .Prop( "color", Color.clear )
                .Ease( EaseType.EaseInOutExpo ))); 
		
		// duration here is 1.0 s, so the fade-in runs from 1.0 to 1.75 s after the swap.
		SpecSequence.Insert( SpecSequence.duration, HOTween.To( SpecSprite,0.75f, 
            new TweenParms()
                .Prop( "color", Color.white )
                .Ease( EaseType.EaseInOutExpo )
				)); 

		SpecSequence.Play ();
		
	}
	
	void swapSpecNow ()
	{
		
		print ("swapSpecNow");
		
		// Grade 0 leaves FIA clear; grades 1 to 6 fade it back to white over 0.75 s beside the
		// sprite fade-in.
		switch(_newSpec) 
		{
            case 0: SpecSprite.spriteName = "CarSpec_F"; break;
            case 1: SpecSprite.spriteName = "CarSpec_E"; HOTween.To(FIA,0.75f,new TweenParms().Prop("color",Color.white).Ease(EaseType.EaseInOutExpo)); break;
            case 2: SpecSprite.spriteName = "CarSpec_D"; 
				HOTween.To(FIA,0.75f, new TweenParms().Prop ("color",Color.white).Ease(EaseType.EaseInOutExpo)); break;
            case 3: SpecSprite.spriteName = "CarSpec_C"; 
				HOTween.To ( FIA,0.75f,new TweenParms().Prop( "color",Color.white).Ease(EaseType.EaseInOutExpo)); break;
            case 4: SpecSprite.spriteName = "CarSpec_B"; 
				HOTween.To(FIA,0.75f,new TweenParms().Prop("color",Color.white).Ease(EaseType.EaseInOutExpo)); break;
            case 5: SpecSprite.spriteName = "CarSpec_A"; 
				HOTween.To(FIA,0.75f,new TweenParms().Prop("color",Color.white).Ease(EaseType.EaseInOutExpo)); break;
            case 6: SpecSprite.spriteName = "CarSpec_S";
				HOTween.To(FIA,0.75f,new TweenParms().Prop("color", Color.white ).Ease(EaseType.EaseInOutExpo)); break;
		}
		
	}
	
	void swapSpecAfter ()
	{
		
		// The slider restarts from 0 while the sprites are hidden.
		slider.sliderValue = 0;
		switch(tempSpec) 
		{
            case 0: SpecSprite.spriteName = "CarSpec_F"; 
				break; //FIrst
            case 1: 
			SpecSprite.spriteName = "CarSpec_E"; 
				
				// Only grade 1 pops FIA to 1.1 scale and eases it back to 1 while its color goes
				// to black over 1.75 s.
				FIAScaler.localScale = Vector3.one*1.1f;
				HOTween.To(FIA,1.75f,new TweenParms().Prop("color",Color.black).Ease(EaseType.EaseOutExpo));
				HOTween.To(FIAScaler,1.75f,new TweenParms().Prop("localScale",Vector3.one).Ease(EaseType.EaseOutExpo));
					
			 break;
            case 2: SpecSprite.spriteName = "CarSpec_D"; 
				break;
            case 3: SpecSprite.spriteName = "CarSpec_C"; 
				break;
            case 4: SpecSprite.spriteName = "CarSpec_B"; 
				break;
            case 5: SpecSprite.spriteName = "CarSpec_A"; 
				break;
            case 6: SpecSprite.spriteName = "CarSpec_S"; 
				break;
		}
	}

}
