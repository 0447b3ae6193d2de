/*
 * Renders moving-target reports as a Direct3D layer on a Cartesian radar display, with small
 * squares for primitives and X-shaped crosses for targets. Two acquisition threads feed it, told
 * apart by thread name: the "Mtd" thread appends LVMtdData batches to mUpdated, and the "Azimuth"
 * thread tracks the sweep angle and, with history on, moves to the next ring slot each time the
 * angle wraps. On the drawing side, Draw first calls UpdateForDraw, which turns Add reports into
 * normalized dataUpdate entries queued in mUpdatedForDraw and handles Remove reports by deleting
 * or dimming stored buffers. Draw then builds one vertex buffer per queued entry in the current
 * slot of mLayerVertexList and renders the slots, with mLayerVertexList locked around each use
 * because both threads touch it.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Threading;
using RaltaLia;
using RaltaLia.Acq;
using RaltaLia.Drawing;
using RaltaLia.Drawing.D3D;
using RaltaLia.SyriLio.BeldaVia.Data;
using Microsoft.DirectX;
using Microsoft.DirectX.Direct3D;

namespace RaltaLia.SyriLio.LVRadarDisplay
{
  /// <summary>
  /// Layer to create domain (cartesian) MTD display.
  /// Contains the displays
  /// </summary>
  public class LVRadarLayerCartesianMTD : LVRadarLayerCartesian
  {
    /// <summary>
    /// Scratch array of four vertices for one primitive square, refilled by RefreshDisplayPrimitive
    /// and MakePrimitiveColorDarker before each write into a buffer; it carries no state between
    /// calls.
    /// </summary>
    private CustomVertex.PositionColored[] mPrimitiveVertices;
    /// <summary>
    /// Scratch array of twelve vertices, four triangles of three, for one target cross; refilled by
    /// RefreshDisplayTarget and MakeTargetColorDarker before each buffer write.
    /// </summary>
    private CustomVertex.PositionColored[] mTargetVertices;
    /// <summary>
    /// Staging record: BuildLayer puts a four-vertex buffer in it, and each RefreshDisplay call
    /// overwrites its buffer and fields before storing it in the current slot. Because it is a
    /// struct, adding it to the slot list stores a boxed copy, so later overwrites don't change
    /// stored entries.
    /// </summary>
    private WrapperVertexBuffer mLayerVertex;
    /// <summary>
    /// Filled by UpdateForDraw and emptied by Draw once each entry has its buffer; both lock on the
    /// list itself.
    /// </summary>
    private ArrayList mUpdatedForDraw;//ordered array of dataUpdate
    /// <summary>
    /// Full yellow for targets; MakeTargetColorDarker halves each channel to (127,127,0).
    /// </summary>
    private Color mTargetColor;
    /// <summary>
    /// Full red for primitives; dimmed to (127,0,0).
    /// </summary>
    private Color mPrimitiveColor;

    /// <summary>
    /// Kept from the constructor so BuildLayer can reach the device.
    /// </summary>
    private IDrawingEngine mDrawingEngine;
    /// <summary>
    /// Switched by the Primitives setting in OnSettingChanged; when false, Draw skips primitive
    /// buffers, but they are still built and kept.
    /// </summary>
    private bool mShowPrimitives = true;
    /// <summary>
    /// Half the side of a primitive square in the [0;1] display scale, so a square spans 0.008 on
    /// each axis.
    /// </summary>
    private float mPrimitiveSize = 0.004f;
    /// <summary>
    /// Half the width of a target cross; its half height is 0.8 times this, so a cross spans 0.016
    /// by 0.0128.
    /// </summary>
    private float mTargetSize = 0.008f;

    /// <summary>
    /// Constructor_;
    /// </summary>
    public LVRadarLayerCartesianMTD(IDrawingEngine aDrawingEngine)
      : base(aDrawingEngine, "Mtd")
    {
      // Must be stored before BuildLayer runs, since BuildLayer reads it to get the device.
      mDrawingEngine = aDrawingEngine;
      mTargetColor = Color.FromArgb(255, 255, 0);
      mPrimitiveColor = Color.FromArgb(255, 0, 0);

      // Sizes match the shapes: four vertices for a square drawn as a triangle fan, twelve for a
      // cross drawn as four separate triangles.
      mPrimitiveVertices = new CustomVertex.PositionColored[4];
      mTargetVertices = new CustomVertex.PositionColored[4 * 2 + 4];

      // mUpdated comes from the base class but is allocated here; UpdateData appends to it and
      // UpdateForDraw drains it.
      mUpdated = new ArrayList();
      mUpdated.Clear();
      mUpdatedForDraw = new ArrayList();
      mUpdatedForDraw.Clear();


      // Creates the initial four-vertex buffer; the layer then subscribes to the Primitives and
      // Freeze settings so OnSettingChanged can toggle primitives and clear stored buffers.
      BuildLayer();
      ((LVRadarDisplay)LVRadarDisplay.GetApp()).Settings[(int)LVRadarDisplaySettings.Setting.Primitives].SettingChanged += OnSettingChanged;
      ((LVRadarDisplay)LVRadarDisplay.GetApp()).Settings[(int)LVRadarDisplaySettings.Setting.Freeze].SettingChanged += OnSettingChanged;

    }

    #region Methods

    /// <summary>
    /// Releases the resources.
    /// </summary>
    public override void DeleteLayer()
    {
      // Base cleanup runs first; then only the buffer currently held in mLayerVertex is disposed
      // and its reference set to null, so a repeated call skips the dispose.
      base.DeleteLayer();
      if (mLayerVertex.vertexBuffer != null)
      {
        mLayerVertex.vertexBuffer.Dispose();
        mLayerVertex.vertexBuffer = null;
      }
    }


    /// <summary>
    /// Recreate layer use in case of device reset.
    /// </summary>
    public override void RecreateLayer()
    {
      // Direct3D buffers created in Pool.Default are lost on a device reset, so the staging buffer
      // is built again after the base rebuild.
      base.RecreateLayer();
      BuildLayer();
    }


    /// <summary>
    /// Draw the layer
    /// </summary>
    /// <param name="aDrawingEngine">Engine used to draw.</param>
    public override void Draw(IDrawingEngine aDrawingEngine)
    {
      // Update buffer vertex.
      UpdateForDraw();
      // Each queued entry gets its own vertex buffer in the current slot, and the queue is emptied
      // under the same lock, so no entry is built twice.
      lock (mUpdatedForDraw)
      {
        // Draw all updated iteration.
        for (int i = 0; i < mUpdatedForDraw.Count; i++)
        {
          // RefreshDisplay picks a square or a cross from the entry's type.
          RefreshDisplay((dataUpdate)mUpdatedForDraw[i], ((dataUpdate)mUpdatedForDraw[i]).indice, aDrawingEngine);
        }
        // Flush all data updated
        mUpdatedForDraw.RemoveRange(0, mUpdatedForDraw.Count);
      }
      // With history on, every slot is drawn, oldest first, so the newest reports end up on top.
      // Example with four slots and mCurrentIteration 1: the first loop of each pair visits slots
      // 2 and 3, the second visits 0 and 1.
      if (mHistoryEnabled)
      {

        // The slot after the current one holds the oldest history; when the current slot is the
        // last one, startIteration equals mIterationNb and the first loop of each pair is empty.
        int startIteration = mCurrentIteration + 1;
        if (mCurrentIteration >= mIterationNb)
        {
          startIteration = 0;
        }

        //Primitives - must be drawn first, so that they're below the targets.
        for (int iteration = startIteration; iteration < mIterationNb; iteration++)
        {
          // Primitives are picked out by type inside each slot, so hiding them leaves target
          // buffers untouched.
          if (mShowPrimitives)
            DrawPrimitiveIteration(iteration, aDrawingEngine);
        }
        // Wrapped part of the ring: slot 0 up to and including the current slot, newest last.
        for (int iteration = 0; iteration <= mCurrentIteration; iteration++)
        {
          if (mShowPrimitives)
            DrawPrimitiveIteration(iteration, aDrawingEngine);
        }

        //Targets
        for (int iteration = startIteration; iteration < mIterationNb; iteration++)
        {
          // Targets use the same slot order as primitives but run after them, so crosses sit over
          // squares.
          DrawTargetIteration(iteration, aDrawingEngine);
        }
        for (int iteration = 0; iteration <= mCurrentIteration; iteration++)
        {
          DrawTargetIteration(iteration, aDrawingEngine);
        }
      }
      else
      {
        //This is the mode used for MTD display (No history)
        if (mShowPrimitives)
          DrawPrimitiveIteration(mCurrentIteration, aDrawingEngine);
        // Without history only the current slot is drawn, primitives first, then targets.
        DrawTargetIteration(mCurrentIteration, aDrawingEngine);
      }
      // The azimuth indicator is drawn last, over all reports, as a single triangle, and only when
      // it exists and is enabled.
      if (mAzimutIndicator != null && mIndicatorShow)
      {
        ((I3DDrawingEngine)aDrawingEngine).Render(mAzimutIndicator, CustomVertex.PositionColored.Format, 1, null, PrimitiveType.TriangleList, false);
      }

    }


    /// <summary>
    /// To reset the layer.
    /// When this method is called layer is reset to its original state.
    /// </summary>
    public override void ResetDisplay()
    {
      // After the base reset, each slot's buffers are disposed and the slot list emptied; the lock
      // is taken per slot, so other threads can use the list between slots.
      base.ResetDisplay();
      // Delete all vertexBuffer.
      for (int iteration = 0; iteration < mIterationNb; iteration++)
      {
        lock (mLayerVertexList)
        {
          foreach (WrapperVertexBuffer vertex in mLayerVertexList[iteration])
          {
            vertex.vertexBuffer.Dispose();
          }
          mLayerVertexList[iteration].Clear();
        }
      }

    }

    /// <summary>
    /// Draw an iteration.
    /// </summary>
    /// <param name="aIteration">index of history to draw.</param>
    /// <param name="aDrawingEngine">IDrawingEngine layer.</param>
    protected void DrawPrimitiveIteration(int aIteration, IDrawingEngine aDrawingEngine)
    {
      // Walks one slot and renders only Primitive entries, each as a two-triangle fan over its
      // four vertices, which fills one square.
      lock (mLayerVertexList)
      {
        for (int i = 0; i < mLayerVertexList[aIteration].Count; i++)
        {
          if (((WrapperVertexBuffer)mLayerVertexList[aIteration][i]).type == LVMtdReport.Type.Primitive)
          {
            ((I3DDrawingEngine)aDrawingEngine).Render(((WrapperVertexBuffer)mLayerVertexList[aIteration][i]).vertexBuffer,
                                      mLayerFormat, 2, null, PrimitiveType.TriangleFan, false);
          }
        }
      }
    }

    /// <summary>
    /// Draw an iteration.
    /// </summary>
    /// <param name="aIteration">index of history to draw.</param>
    /// <param name="aDrawingEngine">IDrawingEngine layer.</param>
    protected void DrawTargetIteration(int aIteration, IDrawingEngine aDrawingEngine)
    {
      // Walks one slot and renders only Target entries, each as a list of four triangles from its
      // twelve vertices, which forms the cross.
      lock (mLayerVertexList)
      {
        for (int i = 0; i < mLayerVertexList[aIteration].Count; i++)
        {
          if (((WrapperVertexBuffer)mLayerVertexList[aIteration][i]).type == LVMtdReport.Type.Target)
          {
            ((I3DDrawingEngine)aDrawingEngine).Render(((WrapperVertexBuffer)mLayerVertexList[aIteration][i]).vertexBuffer,
                                      mLayerFormat, 4, null, PrimitiveType.TriangleList, false);
          }
        }
      }
    }


    /// <summary>
    /// Initializes data acquisition process Overload. Must be call before InitDataAcqustion for the class to be usefull to aquire data.
    /// </summary>
    /// <returns></returns>
    protected override IAcqDataProvider InitializeAcq()
    {
      // Stays null for any thread name other than "Mtd" or "Azimuth", and null is then returned.
      IBasicAcqDataProvider dataProvider = null;

      // The provider is chosen by the calling thread's name, so this has to run on the acquisition
      // thread that will receive the data; UpdateData is steered by the same names.
      switch (Thread.CurrentThread.Name)
      {
        // For MTD reception thread initialize this thread to receive LVMtdData.
        case "Mtd":
          dataProvider =
            (IBasicAcqDataProvider)((LVRadarDisplay)LVRadarDisplay.GetApp()).AcqFactory.CreateInstance(typeof(LVBasicAcqDataProvider), null);
          dataProvider.InitDataReception(typeof(LVMtdData), 96);
          break;
        // For azimuth reception thread initialize this thread to receive LVAzimuthData.
        case "Azimuth":
          dataProvider =
            (IBasicAcqDataProvider)((LVRadarDisplay)LVRadarDisplay.GetApp()).AcqFactory.CreateInstance(typeof(LVBasicAcqDataProvider), null);
          dataProvider.InitDataReception(typeof(LVAzimuthData), 1);
          break;
        default:
          break;
      }
      return dataProvider;
    }

    /// <summary>
    /// Update display.
    /// </summary>
    /// <param name="refreshData">report information to display.</param>
    /// <param name="indice">of the sector to refresh</param>
    /// <param name="aDrawingEngine">Engine used to draw.</param>
    protected void RefreshDisplay(dataUpdate refreshData, int indice, IDrawingEngine aDrawingEngine)
    {
      // Any type other than Primitive is drawn as a target cross.
      if (refreshData.type == LVMtdReport.Type.Primitive)
      {
        RefreshDisplayPrimitive(refreshData, indice, aDrawingEngine);
      }
      else
      {
        RefreshDisplayTarget(refreshData, indice, aDrawingEngine);

      }
    }


    /// <summary>
    /// Method use to modify data update.
    /// </summary>
    /// <param name="aData"></param>
    protected override void UpdateData(LVAcqData[] aData)
    {
      // Runs on the acquisition threads; the thread name tells which kind of data aData holds.
      switch (Thread.CurrentThread.Name)
      {
        // For update MTD reports
        case "Mtd":
          // If freeze not enabled report is built and refreshed.
          if (!mFreezeEnabled)
          {
            // Reports that arrive during a freeze are dropped, not buffered, so they never appear
            // afterwards. Here they are only appended under the lock; conversion happens later in
            // UpdateForDraw, called from Draw.
            lock (mUpdated)
            {
              int i = 0;
              for (i = 0; i < aData.Length; i++)
              {
                mUpdated.Add((LVMtdData)aData[i]);
              }
            }
          }
          break;
        case "Azimuth":
          // Update azimut.
          if (aData.Length != 0)
          {
            // Only the first entry of the batch is used; the previous value is kept to detect the
            // wrap.
            int oldAzimut = mRadarAzimut;
            // Azimuth arrives in sector units and is scaled to whole degrees; with S sectors, a
            // value of S/4 becomes 90.
            mRadarAzimut = (int)(((LVAzimuthData)aData[0]).Azimuth * (360f / LVRTSDisplayConstants.SectorNumber));
            // A new history slot is started when the azimuth wraps round to a lower value, once
            // per turn.
            if (mHistoryEnabled && oldAzimut > mRadarAzimut)
            {
              // ChangeIteration runs on this acquisition thread and empties the next slot under
              // the list lock.
              ChangeIteration();
            }
          }
          break;
        default:
          break;
      }

    }


    /// <summary>
    /// Update data. Convert data to be ready to display.
    /// </summary>
    protected void UpdateForDraw()
    {
      double tmpX;
      double tmpY;
      int tmpIndice;
      int count;

      // UpdateData only appends to mUpdated, so the first count entries keep their positions while
      // they are processed here.
      lock (mUpdated)
      {
        // The count is taken once. Reports added by the acquisition thread after this point are
        // kept for the next call.
        count = mUpdated.Count;
      }
      // The lock is taken per batch, which lets the acquisition thread append between batches.
      for (int index = 0; index < count; index++)
      {
        lock (mUpdated)
        {
          // Each LVMtdData batch holds MTDReportCount reports; Add reports are queued for drawing,
          // Remove reports act on buffers already built, and any other action is ignored.
          for (int i = 0; i < ((LVMtdData)mUpdated[index]).MTDReportCount; i++)
          {
            // Update used to draw.
            if (((LVMtdData)mUpdated[index])[i].Action == LVReportAction.Add)
            {
              // Converting value from [-32767;32767] to [-1;1].
              tmpX = ((LVMtdData)mUpdated[index])[i].Coordinates.X / 32767.5f;
              // Example: X = 16384 gives about 0.5.
              tmpY = ((LVMtdData)mUpdated[index])[i].Coordinates.Y / 32767.5f;

              // Calulate azimut of data.
              if ((((System.Math.Atan2(tmpY, tmpX) * 180) / Math.PI)) == 0)
              {
                tmpIndice = 0;
              }
              // Atan2 in degrees lies in (-180;180]; positive angles keep their integer part and
              // the else branch adds 360 to the truncated rest, so the result runs from 0 to 360.
              // An angle of exactly 0 is not greater than 0, so it takes the else branch and ends
              // as 360; -90 gives 270.
              if ((((System.Math.Atan2(tmpY, tmpX) * 180) / Math.PI)) > 0)
              {
                tmpIndice = (int)((System.Math.Atan2(tmpY, tmpX) * 180) / Math.PI);
              }
              else
              {
                tmpIndice = 180 + (180 + (int)((System.Math.Atan2(tmpY, tmpX) * 180) / Math.PI));
              }

              // Calculate vertex in [0;1] scale.
              tmpX = (tmpX + 1) / 2;
              tmpY = (tmpY + 1) / 2;

              // Calculate azimut in sector.
              if (tmpIndice != 360)
              {
                // Degrees are scaled to a sector number and truncated; 90 degrees becomes a
                // quarter of SectorNumber.
                tmpIndice = (int)(tmpIndice * (LVRTSDisplayConstants.SectorNumber / 360f));
              }
              else
              {
                // An index of 360, which includes the exact-zero angle, is set to sector 1023
                // instead of being scaled.
                tmpIndice = 1023;
              }

              // Update vertex to display.
              lock (mUpdatedForDraw)
              {
                // Queued entries keep the report's type and Id so a later Remove report can find
                // the buffer built from them.
                mUpdatedForDraw.Add(new dataUpdate()
                {
                  indice = tmpIndice,
                  type = ((LVMtdData)mUpdated[index])[i].ReportType,
                  X = tmpX,
                  Y = tmpY,
                  Id = ((LVMtdData)mUpdated[index])[i].Id
                });
              }
            }
            else if (((LVMtdData)mUpdated[index])[i].Action == LVReportAction.Remove)
            {
              // Without history the matching buffers in the current slot are disposed and removed;
              // with history they stay in every slot and are redrawn at half brightness.
              if (!mHistoryEnabled)
              {
                lock (mLayerVertexList)
                {
                  // Iterating backwards keeps the remaining indices valid after RemoveAt, and
                  // every entry with the Id is removed, not just the first.
                  for (int j = mLayerVertexList[mCurrentIteration].Count - 1; j >= 0; j--)
                  {
                    if (((WrapperVertexBuffer)mLayerVertexList[mCurrentIteration][j]).Id == ((LVMtdData)mUpdated[index])[i].Id)
                    {
                      // Re-entering a lock the thread already holds doesn't block in .NET, so
                      // these nested locks add no waiting.
                      lock (mLayerVertexList)
                      {
                        ((WrapperVertexBuffer)mLayerVertexList[mCurrentIteration][j]).vertexBuffer.Dispose();
                        mLayerVertexList[mCurrentIteration].RemoveAt(j);
                      }
                    }
                  }
                }
              }
              else
              {
                // Every slot is searched, so buffers with this Id from earlier turns are dimmed as
                // well.
                for (int h = mIterationNb - 1; h >= 0; h--)
                {
                  lock (mLayerVertexList)
                  {
                    for (int j = mLayerVertexList[h].Count - 1; j >= 0; j--)
                    {
                      lock (mLayerVertexList)
                      {
                        if (((WrapperVertexBuffer)mLayerVertexList[h][j]).Id == ((LVMtdData)mUpdated[index])[i].Id)
                        {
                          if (((WrapperVertexBuffer)mLayerVertexList[h][j]).type == LVMtdReport.Type.Target)
                          {
                            // Dimming rewrites the buffer's vertices in place; the entry stays in
                            // its slot and is still drawn.
                            MakeTargetColorDarker(h, j);
                          }
                          else if (((WrapperVertexBuffer)mLayerVertexList[h][j]).type == LVMtdReport.Type.Primitive)
                          {
                            MakePrimitiveColorDarker(h, j);
                          }
                        }
                      }
                    }
                  }
                }
              }
            }
          }
        }
      }
      lock (mUpdated)
      {
        // Only the processed entries are removed; anything appended meanwhile waits for the next
        // Draw.
        mUpdated.RemoveRange(0, count);
      }

      // Update indicator.
      UpdateIndicator();

    }


    /// <summary>
    /// Trace a parameter when a value was changed.
    /// </summary>
    /// <param name="sender">Concerned LVSetting.</param>
    /// <param name="args">An LVSettingChangedEventType.</param>
    protected void OnSettingChanged(object sender, EventArgs args)
    {
      // sender is cast to LVSetting without a check; the constructor subscribes this handler to
      // the Primitives and Freeze settings.
      switch (((LVSetting)sender).Id)
      {
        case (int)LVRadarDisplaySettings.Setting.Primitives:
          // Any value other than On hides primitives.
          if ((OnOffEnum)((LVSetting)sender).Value == OnOffEnum.On)
            mShowPrimitives = true;
          else
            mShowPrimitives = false;
          break;
        case (int)LVRadarDisplaySettings.Setting.Freeze:
          // Turning freeze off disposes and clears every slot, so the display starts again empty;
          // turning it on changes nothing here.
          if ((OnOffEnum)((LVSetting)sender).Value == OnOffEnum.Off)
          {
            for (int i = 0; i < mIterationNb; i++)
            {
              lock (mLayerVertexList)
              {
                foreach (WrapperVertexBuffer vertex in mLayerVertexList[i])
                {
                  vertex.vertexBuffer.Dispose();
                }
                mLayerVertexList[i].Clear();
              }
            }
          }
          break;
      }
      // The base handler runs after this layer's own handling, for both settings and any other
      // sender.
      base.OnSettingChanged(sender, args);
    }


    /// <summary>
    /// Build the layer.
    /// </summary>
    private void BuildLayer()
    {
      // Sized for four PositionColored vertices, one primitive square; it is placed only in
      // mLayerVertex, and each RefreshDisplay call replaces that reference with a new buffer.
      mLayerVertex.vertexBuffer = new VertexBuffer(typeof(CustomVertex.PositionColored),
                                                4,
                                                ((I3DDrawingEngine)mDrawingEngine).GetDevice(),
                                                mUsage,
                                                mLayerFormat,
                                                Pool.Default);


    }


    /// <summary>
    /// Method use to put primitive in darker mode.
    /// </summary>
    /// <param name="aIteration">index of the iteration to modify</param>
    /// <param name="aIndex">index of the vertex buffer to change.</param>
    private void MakePrimitiveColorDarker(int aIteration, int aIndex)
    {
      // Each channel is halved and truncated: red (255,0,0) becomes (127,0,0).
      float colorRatio = 0.5f;
      lock (mLayerVertexList)
      {
        VertexBuffer vb = ((WrapperVertexBuffer)mLayerVertexList[aIteration][aIndex]).vertexBuffer;
        // Offset 0 and size 0 lock the whole buffer; the corners are rebuilt from the stored
        // center X and Y rather than read back.
        GraphicsStream gStream = vb.Lock(0, 0, LockFlags.NoOverwrite);

        mPrimitiveVertices[0].Color = Color.FromArgb((int)(mPrimitiveColor.R * colorRatio), (int)(mPrimitiveColor.G * colorRatio), (int)(mPrimitiveColor.B * colorRatio)).ToArgb();
        mPrimitiveVertices[0].X = ((WrapperVertexBuffer)mLayerVertexList[aIteration][aIndex]).X - mPrimitiveSize - 0.5f;
        mPrimitiveVertices[0].Y = ((WrapperVertexBuffer)mLayerVertexList[aIteration][aIndex]).Y + mPrimitiveSize - 0.5f;
        mPrimitiveVertices[0].Z = 0.49996f;

        mPrimitiveVertices[1].Color = Color.FromArgb((int)(mPrimitiveColor.R * colorRatio), (int)(mPrimitiveColor.G * colorRatio), (int)(mPrimitiveColor.B * colorRatio)).ToArgb();
        mPrimitiveVertices[1].X = ((WrapperVertexBuffer)mLayerVertexList[aIteration][aIndex]).X + mPrimitiveSize - 0.5f;
        mPrimitiveVertices[1].Y = ((WrapperVertexBuffer)mLayerVertexList[aIteration][aIndex]).Y + mPrimitiveSize - 0.5f;
        mPrimitiveVertices[1].Z = 0.49996f;

        mPrimitiveVertices[2].Color = Color.FromArgb((int)(mPrimitiveColor.R * colorRatio), (int)(mPrimitiveColor.G * colorRatio), (int)(mPrimitiveColor.B * colorRatio)).ToArgb();
        mPrimitiveVertices[2].X = ((WrapperVertexBuffer)mLayerVertexList[aIteration][aIndex]).X + mPrimitiveSize - 0.5f;
        mPrimitiveVertices[2].Y = ((WrapperVertexBuffer)mLayerVertexList[aIteration][aIndex]).Y - mPrimitiveSize - 0.5f;
        mPrimitiveVertices[2].Z = 0.49996f;

        mPrimitiveVertices[3].Color = Color.FromArgb((int)(mPrimitiveColor.R * colorRatio), (int)(mPrimitiveColor.G * colorRatio), (int)(mPrimitiveColor.B * colorRatio)).ToArgb();
        mPrimitiveVertices[3].X = ((WrapperVertexBuffer)mLayerVertexList[aIteration][aIndex]).X - mPrimitiveSize - 0.5f;
        mPrimitiveVertices[3].Y = ((WrapperVertexBuffer)mLayerVertexList[aIteration][aIndex]).Y - mPrimitiveSize - 0.5f;
        mPrimitiveVertices[3].Z = 0.49996f;

        // Writes all four vertices from the start of the locked stream, replacing the old ones.
        gStream.Write(mPrimitiveVertices);
        vb.Unlock();
      }
    }

    /// <summary>
    /// Method use to put target in darker mode.
    /// </summary>
    /// <param name="aIteration">index of the iteration to modify</param>
    /// <param name="aIndex">index of the vertex buffer to change.</param>
    private void MakeTargetColorDarker(int aIteration, int aIndex)
    {
      // Yellow (255,255,0) is halved to (127,127,0).
      float colorRatio = 0.5f;
      lock (mLayerVertexList)
      {
        VertexBuffer vb = ((WrapperVertexBuffer)mLayerVertexList[aIteration][aIndex]).vertexBuffer;
        GraphicsStream gStream = vb.Lock(0, 0, LockFlags.NoOverwrite);

        // Same twelve positions as RefreshDisplayTarget, rebuilt from the stored center; only the
        // color differs.
        mTargetVertices[0].Color = Color.FromArgb((int)(mTargetColor.R * colorRatio), (int)(mTargetColor.G * colorRatio), (int)(mTargetColor.B * colorRatio)).ToArgb();
        mTargetVertices[0].X = ((WrapperVertexBuffer)mLayerVertexList[aIteration][aIndex]).X - mTargetSize - 0.5f;
        mTargetVertices[0].Y = (float)(((WrapperVertexBuffer)mLayerVertexList[aIteration][aIndex]).Y - mTargetSize * 0.8 - 0.5);
        mTargetVertices[0].Z = 0.49996f;

        mTargetVertices[1].Color = Color.FromArgb((int)(mTargetColor.R * colorRatio), (int)(mTargetColor.G * colorRatio), (int)(mTargetColor.B * colorRatio)).ToArgb();
        mTargetVertices[1].X = (float)(((WrapperVertexBuffer)mLayerVertexList[aIteration][aIndex]).X - mTargetSize * 0.4 - 0.5);
        mTargetVertices[1].Y = (float)(((WrapperVertexBuffer)mLayerVertexList[aIteration][aIndex]).Y - mTargetSize * 0.8 - 0.5);
        mTargetVertices[1].Z = 0.49996f;

        mTargetVertices[2].Color = Color.FromArgb((int)(mTargetColor.R * colorRatio), (int)(mTargetColor.G * colorRatio), (int)(mTargetColor.B * colorRatio)).ToArgb();
        mTargetVertices[2].X = (float)(((WrapperVertexBuffer)mLayerVertexList[aIteration][aIndex]).X + mTargetSize * 0.4 - 0.5);
        mTargetVertices[2].Y = (float)(((WrapperVertexBuffer)mLayerVertexList[aIteration][aIndex]).Y + mTargetSize * 0.8 - 0.5);
        mTargetVertices[2].Z = 0.49996f;

        mTargetVertices[3].Color = Color.FromArgb((int)(mTargetColor.R * colorRatio), (int)(mTargetColor.G * colorRatio), (int)(mTargetColor.B * colorRatio)).ToArgb();
        mTargetVertices[3].X = (float)(((WrapperVertexBuffer)mLayerVertexList[aIteration][aIndex]).X - mTargetSize * 0.4 - 0.5);
        mTargetVertices[3].Y = (float)(((WrapperVertexBuffer)mLayerVertexList[aIteration][aIndex]).Y - mTargetSize * 0.8 - 0.5);
        mTargetVertices[3].Z = 0.49996f;

        mTargetVertices[4].Color = Color.FromArgb((int)(mTargetColor.R * colorRatio), (int)(mTargetColor.G * colorRatio), (int)(mTargetColor.B * colorRatio)).ToArgb();
        mTargetVertices[4].X = (float)(((WrapperVertexBuffer)mLayerVertexList[aIteration][aIndex]).X + mTargetSize * 0.4 - 0.5);
        mTargetVertices[4].Y = (float)(((WrapperVertexBuffer)mLayerVertexList[aIteration][aIndex]).Y + mTargetSize * 0.8 - 0.5);
        mTargetVertices[4].Z = 0.49996f;

        mTargetVertices[5].Color = Color.FromArgb((int)(mTargetColor.R * colorRatio), (int)(mTargetColor.G * colorRatio), (int)(mTargetColor.B * colorRatio)).ToArgb();
        mTargetVertices[5].X = ((WrapperVertexBuffer)mLayerVertexList[aIteration][aIndex]).X + mTargetSize - 0.5f;
        mTargetVertices[5].Y = (float)(((WrapperVertexBuffer)mLayerVertexList[aIteration][aIndex]).Y + mTargetSize * 0.8 - 0.5);
        mTargetVertices[5].Z = 0.49996f;

        mTargetVertices[6].Color = Color.FromArgb((int)(mTargetColor.R * colorRatio), (int)(mTargetColor.G * colorRatio), (int)(mTargetColor.B * colorRatio)).ToArgb();
        mTargetVertices[6].X = ((WrapperVertexBuffer)mLayerVertexList[aIteration][aIndex]).X + mTargetSize - 0.5f;
        mTargetVertices[6].Y = (float)(((WrapperVertexBuffer)mLayerVertexList[aIteration][aIndex]).Y - mTargetSize * 0.8 - 0.5);
        mTargetVertices[6].Z = 0.49996f;

        mTargetVertices[7].Color = Color.FromArgb((int)(mTargetColor.R * colorRatio), (int)(mTargetColor.G * colorRatio), (int)(mTargetColor.B * colorRatio)).ToArgb();
        mTargetVertices[7].X = (float)(((WrapperVertexBuffer)mLayerVertexList[aIteration][aIndex]).X + mTargetSize * 0.4 - 0.5);
        mTargetVertices[7].Y = (float)(((WrapperVertexBuffer)mLayerVertexList[aIteration][aIndex]).Y - mTargetSize * 0.8 - 0.5);
        mTargetVertices[7].Z = 0.49996f;

        mTargetVertices[8].Color = Color.FromArgb((int)(mTargetColor.R * colorRatio), (int)(mTargetColor.G * colorRatio), (int)(mTargetColor.B * colorRatio)).ToArgb();
        mTargetVertices[8].X = (float)(((WrapperVertexBuffer)mLayerVertexList[aIteration][aIndex]).X - mTargetSize * 0.4 - 0.5);
        mTargetVertices[8].Y = (float)(((WrapperVertexBuffer)mLayerVertexList[aIteration][aIndex]).Y + mTargetSize * 0.8 - 0.5);
        mTargetVertices[8].Z = 0.49996f;

        mTargetVertices[9].Color = Color.FromArgb((int)(mTargetColor.R * colorRatio), (int)(mTargetColor.G * colorRatio), (int)(mTargetColor.B * colorRatio)).ToArgb();
        mTargetVertices[9].X = (float)(((WrapperVertexBuffer)mLayerVertexList[aIteration][aIndex]).X + mTargetSize * 0.4 - 0.5);
        mTargetVertices[9].Y = (float)(((WrapperVertexBuffer)mLayerVertexList[aIteration][aIndex]).Y - mTargetSize * 0.8 - 0.5);
        mTargetVertices[9].Z = 0.49996f;

        mTargetVertices[10].Color = Color.FromArgb((int)(mTargetColor.R * colorRatio), (int)(mTargetColor.G * colorRatio), (int)(mTargetColor.B * colorRatio)).ToArgb();
        mTargetVertices[10].X = (float)(((WrapperVertexBuffer)mLayerVertexList[aIteration][aIndex]).X - mTargetSize * 0.4 - 0.5);
        mTargetVertices[10].Y = (float)(((WrapperVertexBuffer)mLayerVertexList[aIteration][aIndex]).Y + mTargetSize * 0.8 - 0.5);
        mTargetVertices[10].Z = 0.49996f;

        mTargetVertices[11].Color = Color.FromArgb((int)(mTargetColor.R * colorRatio), (int)(mTargetColor.G * colorRatio), (int)(mTargetColor.B * colorRatio)).ToArgb();
        mTargetVertices[11].X = ((WrapperVertexBuffer)mLayerVertexList[aIteration][aIndex]).X - mTargetSize - 0.5f;
        mTargetVertices[11].Y = (float)(((WrapperVertexBuffer)mLayerVertexList[aIteration][aIndex]).Y + mTargetSize * 0.8 - 0.5);
        mTargetVertices[11].Z = 0.49996f;

        // Writes all twelve vertices over the old ones before the buffer is unlocked.
        gStream.Write(mTargetVertices);
        vb.Unlock();
      }
    }

    /// <summary>
    /// Draw the target form on display.
    /// </summary>
    /// <param name="refreshData">current report information.</param>
    /// <param name="indice">of the sector to refresh</param>
    /// <param name="aDrawingEngine">Engine used to draw.</param>
    private void RefreshDisplayTarget(dataUpdate refreshData, int indice, IDrawingEngine aDrawingEngine)
    {
      // A new twelve-vertex buffer per target; it belongs to the current slot and can later be
      // disposed by ChangeIteration, ResetDisplay, the Freeze handler or a Remove report.
      mLayerVertex.vertexBuffer = new VertexBuffer(typeof(CustomVertex.PositionColored),
                                                4 * 2 + 4,
                                                ((I3DDrawingEngine)aDrawingEngine).GetDevice(),
                                                mUsage,
                                                mLayerFormat,
                                                Pool.Default);
      // Center and Id are stored with the buffer so Remove reports can match by Id and dimming can
      // rebuild the vertices.
      mLayerVertex.type = refreshData.type;
      mLayerVertex.X = (float)refreshData.X;
      mLayerVertex.Y = (float)refreshData.Y;
      mLayerVertex.Id = refreshData.Id;
      lock (mLayerVertexList)
      {
        // Add returns the index of the new entry, which is used to read back the buffer that is
        // then locked.
        int firstInsertedVertex = mLayerVertexList[mCurrentIteration].Add(mLayerVertex);
        VertexBuffer vb = ((WrapperVertexBuffer)mLayerVertexList[mCurrentIteration][firstInsertedVertex]).vertexBuffer;
        GraphicsStream gStream = vb.Lock(0, 0, LockFlags.NoOverwrite);

        // The four triangles form an X: (0,1,2) and (3,4,5) make a bar from bottom-left to
        // top-right, (6,7,8) and (9,10,11) a bar from bottom-right to top-left. With size 0.008
        // and center 0.75, vertex 0 has X = 0.75 - 0.008 - 0.5 = 0.242.
        mTargetVertices[0].Color = mTargetColor.ToArgb();
        mTargetVertices[0].X = (float)(refreshData.X - mTargetSize - 0.5);
        mTargetVertices[0].Y = (float)(refreshData.Y - mTargetSize * 0.8 - 0.5);
        mTargetVertices[0].Z = 0.49996f;

        mTargetVertices[1].Color = mTargetColor.ToArgb();
        mTargetVertices[1].X = (float)(refreshData.X - mTargetSize * 0.4 - 0.5);
        mTargetVertices[1].Y = (float)(refreshData.Y - mTargetSize * 0.8 - 0.5);
        mTargetVertices[1].Z = 0.49996f;

        mTargetVertices[2].Color = mTargetColor.ToArgb();
        mTargetVertices[2].X = (float)(refreshData.X + mTargetSize * 0.4 - 0.5);
        mTargetVertices[2].Y = (float)(refreshData.Y + mTargetSize * 0.8 - 0.5);
        mTargetVertices[2].Z = 0.49996f;

        mTargetVertices[3].Color = mTargetColor.ToArgb();
        mTargetVertices[3].X = (float)(refreshData.X - mTargetSize * 0.4 - 0.5);
        mTargetVertices[3].Y = (float)(refreshData.Y - mTargetSize * 0.8 - 0.5);
        mTargetVertices[3].Z = 0.49996f;

        mTargetVertices[4].Color = mTargetColor.ToArgb();
        mTargetVertices[4].X = (float)(refreshData.X + mTargetSize * 0.4 - 0.5);
        mTargetVertices[4].Y = (float)(refreshData.Y + mTargetSize * 0.8 - 0.5);
        mTargetVertices[4].Z = 0.49996f;

        mTargetVertices[5].Color = mTargetColor.ToArgb();
        mTargetVertices[5].X = (float)(refreshData.X + mTargetSize - 0.5);
        mTargetVertices[5].Y = (float)(refreshData.Y + mTargetSize * 0.8 - 0.5);
        mTargetVertices[5].Z = 0.49996f;

        mTargetVertices[6].Color = mTargetColor.ToArgb();
        mTargetVertices[6].X = (float)(refreshData.X + mTargetSize - 0.5);
        mTargetVertices[6].Y = (float)(refreshData.Y - mTargetSize * 0.8 - 0.5);
        mTargetVertices[6].Z = 0.49996f;

        mTargetVertices[7].Color = mTargetColor.ToArgb();
        mTargetVertices[7].X = (float)(refreshData.X + mTargetSize * 0.4 - 0.5);
        mTargetVertices[7].Y = (float)(refreshData.Y - mTargetSize * 0.8 - 0.5);
        mTargetVertices[7].Z = 0.49996f;

        mTargetVertices[8].Color = mTargetColor.ToArgb();
        mTargetVertices[8].X = (float)(refreshData.X - mTargetSize * 0.4 - 0.5);
        mTargetVertices[8].Y = (float)(refreshData.Y + mTargetSize * 0.8 - 0.5);
        mTargetVertices[8].Z = 0.49996f;

        mTargetVertices[9].Color = mTargetColor.ToArgb();
        mTargetVertices[9].X = (float)(refreshData.X + mTargetSize * 0.4 - 0.5);
        mTargetVertices[9].Y = (float)(refreshData.Y - mTargetSize * 0.8 - 0.5);
        mTargetVertices[9].Z = 0.49996f;

        mTargetVertices[10].Color = mTargetColor.ToArgb();
        mTargetVertices[10].X = (float)(refreshData.X - mTargetSize * 0.4 - 0.5);
        mTargetVertices[10].Y = (float)(refreshData.Y + mTargetSize * 0.8 - 0.5);
        mTargetVertices[10].Z = 0.49996f;

        mTargetVertices[11].Color = mTargetColor.ToArgb();
        mTargetVertices[11].X = (float)(refreshData.X - mTargetSize - 0.5);
        mTargetVertices[11].Y = (float)(refreshData.Y + mTargetSize * 0.8 - 0.5);
        mTargetVertices[11].Z = 0.49996f;

        // Writes the twelve vertices from the start of the locked buffer.
        gStream.Write(mTargetVertices);
        vb.Unlock();
      }


    }


    /// <summary>
    /// Draw the primitive form on display.
    /// </summary>
    /// <param name="refreshData">current report information.</param>
    /// <param name="indice">of the sector to refresh</param>
    /// <param name="aDrawingEngine">Engine used to draw.</param>
    private void RefreshDisplayPrimitive(dataUpdate refreshData, int indice, IDrawingEngine aDrawingEngine)
    {
      // A new four-vertex buffer per primitive, stored in the current slot and released the same
      // ways as a target buffer.
      mLayerVertex.vertexBuffer = new VertexBuffer(typeof(CustomVertex.PositionColored),
                                                4,
                                                ((I3DDrawingEngine)aDrawingEngine).GetDevice(),
                                                mUsage,
                                                mLayerFormat,
                                                Pool.Default);
      // Center and Id are kept for Remove matching and for dimming.
      mLayerVertex.type = refreshData.type;
      mLayerVertex.X = (float)refreshData.X;
      mLayerVertex.Y = (float)refreshData.Y;
      mLayerVertex.Id = refreshData.Id;
      lock (mLayerVertexList)
      {
        int firstInsertedVertex = mLayerVertexList[mCurrentIteration].Add(mLayerVertex);
        VertexBuffer vb = ((WrapperVertexBuffer)mLayerVertexList[mCurrentIteration][firstInsertedVertex]).vertexBuffer;
        GraphicsStream gStream = vb.Lock(0, 0, LockFlags.NoOverwrite);

        // Corners go top-left, top-right, bottom-right, bottom-left, so the fan triangles (0,1,2)
        // and (0,2,3) fill the square; with center 0.75 the left edge is 0.75 - 0.004 - 0.5 =
        // 0.246.
        mPrimitiveVertices[0].Color = mPrimitiveColor.ToArgb();
        mPrimitiveVertices[0].X = (float)(refreshData.X - mPrimitiveSize - 0.5);
        mPrimitiveVertices[0].Y = (float)(refreshData.Y + mPrimitiveSize - 0.5);
        mPrimitiveVertices[0].Z = 0.49996f;

        mPrimitiveVertices[1].Color = mPrimitiveColor.ToArgb();
        mPrimitiveVertices[1].X = (float)(refreshData.X + mPrimitiveSize - 0.5);
        mPrimitiveVertices[1].Y = (float)(refreshData.Y + mPrimitiveSize - 0.5);
        mPrimitiveVertices[1].Z = 0.49996f;

        mPrimitiveVertices[2].Color = mPrimitiveColor.ToArgb();
        mPrimitiveVertices[2].X = (float)(refreshData.X + mPrimitiveSize - 0.5);
        mPrimitiveVertices[2].Y = (float)(refreshData.Y - mPrimitiveSize - 0.5);
        mPrimitiveVertices[2].Z = 0.49996f;

        mPrimitiveVertices[3].Color = mPrimitiveColor.ToArgb();
        mPrimitiveVertices[3].X = (float)(refreshData.X - mPrimitiveSize - 0.5);
        mPrimitiveVertices[3].Y = (float)(refreshData.Y - mPrimitiveSize - 0.5);
        mPrimitiveVertices[3].Z = 0.49996f;

        // Writes the four corners from the start of the locked buffer.
        gStream.Write(mPrimitiveVertices);
        vb.Unlock();
      }
      

    }


    /// <summary>
    /// Change iteration to get a new one free.
    /// </summary>
    private void ChangeIteration()
    {
      // Slots form a ring of mIterationNb entries; with four slots, index 3 moves to 0.
      if (mHistoryEnabled)
      {
        int nextIteration = mCurrentIteration + 1;
        if (nextIteration > mIterationNb - 1)
        {
          nextIteration = 0;
        }
        // The slot now current still holds buffers from one full turn ago; they are disposed and
        // the list cleared so the slot starts empty.
        mCurrentIteration = nextIteration;
        lock (mLayerVertexList)
        {
          for (int i = 0; i < mLayerVertexList[mCurrentIteration].Count; i++)
          {
            ((WrapperVertexBuffer)mLayerVertexList[mCurrentIteration][i]).vertexBuffer.Dispose();
          }
          mLayerVertexList[mCurrentIteration].Clear();

        }
      }


    }
    #endregion

    #region SubClasses
    /// <summary>
    /// Internal class used to build the display
    /// </summary>
    protected struct WrapperVertexBuffer
    {
      /// <summary>
      /// One stored report shape: its device buffer, whether it is a square or a cross, the report
      /// Id used to find it on Remove, and its center in the [0;1] scale used to rebuild vertices
      /// when dimming.
      /// </summary>
      public VertexBuffer vertexBuffer;
      public LVMtdReport.Type type;
      public int Id;
      public float X;
      public float Y;
    }

    /// <summary>
    /// Data use to update the display.
    /// </summary>
    protected struct dataUpdate
    {
      /// <summary>
      /// One converted Add report: center in the [0;1] scale, sector index from UpdateForDraw,
      /// report type and Id.
      /// </summary>
      public double X;
      public double Y;
      public int indice;
      public LVMtdReport.Type type;
      public int Id;
    }

    #endregion
  }
}
