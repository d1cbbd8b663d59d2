/*
 * Drives one NGUI button whose box is defined by four corner handles around the button's own
 * origin. Dragging the container moves the whole button, while dragging a corner moves that
 * corner, lines up its two neighbours and rescales the central container to fill the rectangle.
 * Press handlers record the touch point and build a camera-facing plane. Drag handlers raycast
 * each new touch onto that plane, move by the difference and clamp the result into the panel. All
 * input is ignored unless EditMode is true, and Update shows or hides the frame sprites from that
 * flag every frame.
 */
using UnityEngine;


public class ResizableButton : MonoBehaviour
{
    /// <summary>
    /// Gates every input handler and frame visibility. ActivateEditMode and DeactivateEditMode only
    /// change the container colour and never set this flag.
    /// </summary>
    public bool EditMode = false;

    [SerializeField]
    private Transform container;
    [SerializeField]
    private Transform topLeft;
    [SerializeField]
    private Transform topRight;
    [SerializeField]
    private Transform bottomLeft;
    [SerializeField]
    private Transform bottomRight;
    [SerializeField]
    private UISprite centerIcon; 

    //Private variables used for transforms
    private bool _cameraWasSticky;
    /// <summary>
    /// Camera-facing plane through the pressed point; each drag is projected onto it so movement
    /// stays in the UI plane.
    /// </summary>
    private Plane _plane;
    /// <summary>
    /// World-space point of the previous press or drag event, shared by the button drag and the
    /// corner drag.
    /// </summary>
    private Vector3 _lastPos;
    private Transform _cachedTransform;
    /// <summary>
    /// The corner chosen on press and reused by OnCornerDrag; a corner drag does nothing while this
    /// is null.
    /// </summary>
    private Transform _cornerTransform;
    private UIPanel _containerPanel;
    private UISprite _containerSprite;
    private UISprite _topLeftSprite;
    private UISprite _topRightSprite;
    private UISprite _bottomLeftSprite;
    private UISprite _bottomRightSprite;
    /// <summary>
    /// Set by Init so that components are cached once, whichever of Start and InitButton runs
    /// first.
    /// </summary>
    private bool _hasInited;

    //Acceptable range for scaling the box
    public Vector3 scale = Vector3.one;
    /// <summary>
    /// A Vector3 literal narrowed to Vector2. GetFixedPosition halves it, so each corner stays at
    /// least 40 units from the origin on each axis.
    /// </summary>
    public Vector2 minimumButtonSize = new Vector3(80, 80);

    //Colors used for highlighting edit mode
    private Color32 _passiveColor = new Color32(179, 179, 179, 90);
    private Color32 _activeColor = new Color32(0, 0, 0, 90);

    private void Start()
    {
        if(!_hasInited)
            Init();
    }

    /// <summary>
    /// Only two corners are supplied and the other two are derived. For example, topLeft (-90,100)
    /// and bottomRight (40,-90) give topRight (40,100) and bottomLeft (-90,-90).
    /// </summary>
    public void InitButton(Vector2 topLeftCornerPos, Vector2 bottomRightCornerPos, string centerIconName)
    {
        if (!_hasInited)
            Init();

        centerIcon.spriteName = centerIconName;

        topLeft.localPosition = topLeftCornerPos;
        bottomRight.localPosition = bottomRightCornerPos;
        topRight.localPosition = new Vector3(bottomRightCornerPos.x, topLeftCornerPos.y);
        bottomLeft.localPosition = new Vector3(topLeftCornerPos.x, bottomRightCornerPos.y);
        ScaleContainer();

        DeactivateEditMode();
    }

    /// <summary>
    /// Position is local to the parent, matching the localPosition that ButtonSetup assigns when it
    /// reloads.
    /// </summary>
    public void RetrieveButtonState(out Vector2 topLeftCornerPos, out Vector2 bottomRightCornerPos, out string centerIconName, out Vector2 buttonPosition)
    {
        topLeftCornerPos = topLeft.localPosition;
        bottomRightCornerPos = bottomRight.localPosition;
        centerIconName = centerIcon.spriteName;
        buttonPosition = this.transform.localPosition;
    }

    /// <summary>
    /// Visibility is reapplied every frame from EditMode alone; the colour set by the edit-mode
    /// helpers is separate state.
    /// </summary>
    private void Update()
    {
        if(EditMode)
        {
            _containerSprite.enabled = true;
            _topLeftSprite.enabled = true;
            _topRightSprite.enabled = true;
            _bottomLeftSprite.enabled = true;
            _bottomRightSprite.enabled = true;
        }
        else
        {
            _containerSprite.enabled = false;
            _topLeftSprite.enabled = false;
            _topRightSprite.enabled = false;
            _bottomLeftSprite.enabled = false;
            _bottomRightSprite.enabled = false;
        }
    }

    public void OnContainerPressed(bool pressed)
    {
        if(!EditMode)
            return;

        // Both checks keep a disabled or inactive button from starting or finishing a move.
        if (enabled && NGUITools.GetActive(gameObject))
        {
            if (pressed)
            {
                // Want to be able to drag this around.
                _lastPos = UICamera.lastHit.point;
                UICamera cam = UICamera.currentCamera.GetComponent<UICamera>();
                // The previous stickyPress value is kept so release can restore it. Multi-touch
                // stays off for the whole move and is switched back on at release.
                _cameraWasSticky = cam.stickyPress;
                cam.stickyPress = true;
                cam.allowMultiTouch = false;

                Transform t = UICamera.currentCamera.transform;
                // The plane normal points back toward the camera, so the plane faces the view and
                // passes through the touched point.
                _plane = new Plane(t.rotation * Vector3.back, _lastPos);
                ActivateEditMode();
            }
            else if (!pressed)
            {
                //Restore states
                RepositionButtonFromSiblings();
                Vector3 pos = _cachedTransform.localPosition;
                // Rounded to whole units on release, e.g. (12.6,-3.4,0) becomes (13,-3,0).
                pos = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), Mathf.Round(pos.z));
                _cachedTransform.localPosition = pos;

                UICamera cam = UICamera.currentCamera.GetComponent<UICamera>();
                cam.stickyPress = _cameraWasSticky;
                cam.allowMultiTouch = true;
                DeactivateEditMode();
            }
        }
    }

    public void OnContainerDrag(Vector2 delta)
    {
        if (!EditMode)
            return;

        if (enabled && NGUITools.GetActive(gameObject))
        {
            // BasedOnDelta lets NGUI decide from the touch's movement whether the release still
            // counts as a click.
            UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;
            Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos);
            float dist = 0f;

            // Raycast fails when the ray runs parallel to the plane or away from it. The event is
            // then ignored and _lastPos keeps its old value.
            if (_plane.Raycast(ray, out dist))
            {
                // We have the absolute touch position
                Vector3 currentPos = ray.GetPoint(dist);
                // Our physical movement is the difference between the current position and the last one
                Vector3 offset = currentPos - _lastPos;
                // Store the last position so we can repeat the calculation
                _lastPos = currentPos;

                {
                    if (offset.x != 0f || offset.y != 0f)
                    {
                        // The offset is converted to local axes, each axis is multiplied by scale,
                        // and the result goes back to world space. A scale of (1,0,1) would
                        // therefore lock vertical movement.
                        offset = _cachedTransform.InverseTransformDirection(offset);
                        offset.Scale(scale);
                        offset = _cachedTransform.TransformDirection(offset);
                    }

                    // Update the position, taking the scale into consideration
                    _cachedTransform.position += offset;
                }

                // Constrain the target region inside the panel's region
                {
                    // Bounds of the button are measured relative to the panel, and
                    // ConstrainTargetToBounds shifts the button back inside the panel area.
                    Bounds b = NGUIMath.CalculateRelativeWidgetBounds(_containerPanel.cachedTransform, _cachedTransform);
                    _containerPanel.ConstrainTargetToBounds(_cachedTransform, ref b, true);
                }
            }
        }
    }

    public void OnCornerPressed(bool pressed, ButtonCorner.Corner corner)
    {
        if (!EditMode)
            return;

        if (enabled && NGUITools.GetActive(gameObject))
        {
            // Looked up on release as well, so the release step acts on the corner named in that
            // call.
            _cornerTransform = GetCornerTransform(corner);
            if (pressed)
            {
                // Want to be able to drag this around.
                _lastPos = UICamera.lastHit.point;
                UICamera cam = UICamera.currentCamera.GetComponent<UICamera>();
                _cameraWasSticky = cam.stickyPress;
                cam.stickyPress = true;

                Transform t = UICamera.currentCamera.transform;
                _plane = new Plane(t.rotation * Vector3.back, _lastPos);
                ActivateEditMode();
            }
            else if (!pressed)
            {
                RepositionCornerOnOverlap(corner);
                // The button's own position is rounded here, not the corner's.
                Vector3 pos = _cachedTransform.localPosition;
                pos = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), Mathf.Round(pos.z));
                _cachedTransform.localPosition = pos;

                //Restore states
                UICamera cam = UICamera.currentCamera.GetComponent<UICamera>();
                cam.stickyPress = _cameraWasSticky;
                container.GetComponent<UIWidget>().MakePixelPerfect();
                DeactivateEditMode();
            }
        }
    }

    public void OnCornerDrag(Vector2 delta, ButtonCorner.Corner corner)
    {
        if (!EditMode)
            return;

        if (enabled && NGUITools.GetActive(gameObject) && _cornerTransform != null)
        {
            UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;
            Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos);
            float dist = 0f;

            if (_plane.Raycast(ray, out dist))
            {
                // We have the absolute touch position
                Vector3 currentPos = ray.GetPoint(dist);
                // Our physical movement is the difference between the current position and the last one
                Vector3 offset = currentPos - _lastPos;
                // Store the last position so we can repeat the calculation
                _lastPos = currentPos;

                {
                    if (offset.x != 0f || offset.y != 0f)
                    {
                        offset = _cornerTransform.InverseTransformDirection(offset);
                        offset.Scale(scale);
                        offset = _cornerTransform.TransformDirection(offset);
                    }

                    // Update the position, taking the scale into consideration
                    _cornerTransform.position += offset;
                }

                //restore width and height
                var newPos = _cornerTransform.localPosition;
                // Pushes the corner out of the minimum-size zone around the origin before the
                // panel clamp runs.
                var fixedPos = GetFixedPosition(newPos, corner);
                if(fixedPos != newPos)
                {
                    _cornerTransform.localPosition = fixedPos;
                }

                // Constrain the target region inside the panel's region
                {
                    Bounds b = NGUIMath.CalculateRelativeWidgetBounds(_containerPanel.cachedTransform, _cachedTransform);
                    // Bounds are measured for the whole button, but only the dragged corner is
                    // moved back inside the panel.
                    _containerPanel.ConstrainTargetToBounds(_cornerTransform, ref b, true);
                }

                // The dragged corner is fixed and clamped first, then its neighbours copy its x or
                // y, and only then is the container resized from the final corners.
                MoveOtherCorners(corner);
                ScaleContainer();
            }
        }
    }

    /// <summary>
    /// UIPanel.Find is called with creation disabled; the panel it finds is the region that every
    /// drag is constrained to.
    /// </summary>
    private void Init()
    {
        _hasInited = true;
        _cachedTransform = transform;
        _containerPanel = UIPanel.Find(container, false);
        _containerSprite = container.GetComponent<UISprite>();
        _topLeftSprite = topLeft.GetComponent<UISprite>();
        _topRightSprite = topRight.GetComponent<UISprite>();
        _bottomLeftSprite = bottomLeft.GetComponent<UISprite>();
        _bottomRightSprite = bottomRight.GetComponent<UISprite>();
    }


    #region Helping functions
    /// <summary>
    /// Darkens the container while a press is in progress; DeactivateEditMode restores the lighter
    /// colour on release and at the end of InitButton.
    /// </summary>
    public void ActivateEditMode()
    {
        _containerSprite.color = _activeColor;
    }

    public void DeactivateEditMode()
    {
        _containerSprite.color = _passiveColor;
    }

    /// <summary>
    /// Any value that matches no case returns null, which makes OnCornerDrag do nothing.
    /// </summary>
    private Transform GetCornerTransform(ButtonCorner.Corner corner)
    {
        switch(corner)
        {
            case ButtonCorner.Corner.TopLeft: return topLeft;
            case ButtonCorner.Corner.TopRight: return topRight;
            case ButtonCorner.Corner.BottomLeft: return bottomLeft;
            case ButtonCorner.Corner.BottomRight: return bottomRight;
        }
        return null;
    }

    /// <summary>
    /// An axis closer to the origin than half the minimum size is pushed out to that half on the
    /// corner's own side. With 80 by 80, a TopLeft at (-25,60) becomes (-40,60) and a BottomRight
    /// at (10,-5) becomes (40,-40). An axis already 40 or more away is left unchanged whatever its
    /// sign.
    /// </summary>
    private Vector3 GetFixedPosition(Vector3 currentButtonPos, ButtonCorner.Corner corner)
    {
        var pos = minimumButtonSize / 2;
        Vector3 currentPosition = currentButtonPos;

        //This code checks to see that the boxes are at least 80x80 pixels in size and keeps them from overlapping
        if(corner == ButtonCorner.Corner.TopLeft)
        {
            if(Mathf.Abs(currentPosition.x) < pos.x)
                currentPosition.x = pos.x * -1;
            if(Mathf.Abs(currentPosition.y) < pos.y)
                currentPosition.y = pos.y;
        }

        if(corner == ButtonCorner.Corner.TopRight)
        {
            if (Mathf.Abs(currentPosition.x) < pos.x)
                currentPosition.x = pos.x;
            if (Mathf.Abs(currentPosition.y) < pos.y)
                currentPosition.y = pos.y;
        }

        if(corner == ButtonCorner.Corner.BottomLeft)
        {
            if (Mathf.Abs(currentPosition.x) < pos.x)
                currentPosition.x = pos.x * -1;
            if (Mathf.Abs(currentPosition.y) < pos.y)
                currentPosition.y = pos.y * -1;
        }

        if(corner == ButtonCorner.Corner.BottomRight)
        {
            if (Mathf.Abs(currentPosition.x) < pos.x)
                currentPosition.x = pos.x;
            if (Mathf.Abs(currentPosition.y) < pos.y)
                currentPosition.y = pos.y * -1;
        }

        return currentPosition;
    }

    //Paralell transforms of the button
    private void MoveOtherCorners(ButtonCorner.Corner draggedCorner)
    {
        // Each corner shares its x with one neighbour and its y with the other, so the four points
        // stay an axis-aligned rectangle. The corner opposite the dragged one is not moved.
        if(draggedCorner == ButtonCorner.Corner.TopRight)
        {
            bottomRight.localPosition = new Vector3(topRight.localPosition.x, bottomRight.localPosition.y, bottomRight.localPosition.z);
            topLeft.localPosition = new Vector3(topLeft.localPosition.x, topRight.localPosition.y, topLeft.localPosition.z);
        }
        if(draggedCorner == ButtonCorner.Corner.BottomRight)
        {
            topRight.localPosition = new Vector3(bottomRight.localPosition.x, topRight.localPosition.y, topRight.localPosition.z);
            bottomLeft.localPosition = new Vector3(bottomLeft.localPosition.x, bottomRight.localPosition.y, bottomLeft.localPosition.z);
        }
        if(draggedCorner == ButtonCorner.Corner.BottomLeft)
        {
            topLeft.localPosition = new Vector3(bottomLeft.localPosition.x, topLeft.localPosition.y, topLeft.localPosition.z);
            bottomRight.localPosition = new Vector3(bottomRight.localPosition.x, bottomLeft.localPosition.y, bottomRight.localPosition.z);
        }
        if(draggedCorner == ButtonCorner.Corner.TopLeft)
        {
            topRight.localPosition = new Vector3(topRight.localPosition.x, topLeft.localPosition.y, topRight.localPosition.z);
            bottomLeft.localPosition = new Vector3(topLeft.localPosition.x, bottomLeft.localPosition.y, bottomLeft.localPosition.z);
        }
    }

    //Makes UISprite same size as area between the 4 corners
    private void ScaleContainer()
    {
        // Width and height are measured as distances from the origin to each side, which holds
        // while the left corners have negative x, the right corners positive x, the top above zero
        // and the bottom below. Corners (-90,100), (40,100) and (-90,-90) give a rect at x -90, y
        // -90, 130 wide and 190 high, so the container is centred at (-25,5) and scaled 130 by
        // 190.
        Rect area = new Rect(bottomLeft.localPosition.x, bottomLeft.localPosition.y, Mathf.Abs(topLeft.localPosition.x) + topRight.localPosition.x, topLeft.localPosition.y + Mathf.Abs(bottomLeft.localPosition.y));
        container.localPosition = new Vector3(area.center.x, area.center.y, 0);
        container.localScale = new Vector3(area.width, area.height, 1);
    }

    private void RepositionButtonFromSiblings()
    {

    }

    private void RepositionCornerOnOverlap(ButtonCorner.Corner corner)
    {
    }


    //NGUI helpers
    private bool Intersects(Bounds button, Bounds sibling)
    {
        // The sibling's z extent is widened to 1, so boxes at slightly different depths still
        // count as intersecting when they overlap in x and y.
        sibling.extents = new Vector3(sibling.extents.x, sibling.extents.y, 1);
        if (button.Intersects(sibling))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns how far the dynamic box must move, along one axis, to clear the static box. For dyn
    /// (10,0)-(30,20) and static (20,5)-(60,50), x gives -(30-20)=-10 and y gives -(20-5)=-15. Both
    /// are non-zero and 10 is smaller, so the result is (-10,0).
    /// </summary>
    private Vector2 CalculateOffset(Vector2 minDyn, Vector2 maxDyn, Vector2 minStatic, Vector2 maxStatic)
    {
        Vector2 offset = Vector2.zero;

        // If either minimum on an axis is negative, all four values on that axis are shifted up by
        // its size; a minimum x of -15 adds 15 to every x.
        float moveX = Mathf.Min(minDyn.x, minStatic.x);
        float moveY = Mathf.Min(minDyn.y, minStatic.y);

        if (moveX < 0)
        {
            minDyn.x += Mathf.Abs(moveX);
            maxDyn.x += Mathf.Abs(moveX);
            minStatic.x += Mathf.Abs(moveX);
            maxStatic.x += Mathf.Abs(moveX);
        }
        if (moveY < 0)
        {
            minDyn.y += Mathf.Abs(moveY);
            maxDyn.y += Mathf.Abs(moveY);
            minStatic.y += Mathf.Abs(moveY);
            maxStatic.y += Mathf.Abs(moveY);
        }

        if (minDyn.x < minStatic.x)
        {
            offset.x -= (maxDyn.x - minStatic.x);
        }
        if (maxDyn.x > maxStatic.x)
        {
            offset.x += maxStatic.x - minDyn.x;
        }

        if (minDyn.y < minStatic.y)
        {
            offset.y -= (maxDyn.y - minStatic.y);
        }
        if (maxDyn.y > maxStatic.y)
        {
            offset.y += maxStatic.y - minDyn.y;
        }

        // When both axes need movement, only the axis with the smaller distance is kept; on a tie
        // x is zeroed.
        if (offset.x != 0 && offset.y != 0)
        {
            if (Mathf.Abs(offset.x) < Mathf.Abs(offset.y))
            {
                offset.y = 0;
            }
            else
            {
                offset.x = 0;
            }
        }

        return offset;
    }
    #endregion
}
