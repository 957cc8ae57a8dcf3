/*
 * Handles inbound orders from creation through pallet grouping. Creation validates the order,
 * marks any given storage locations as InStock and inserts the header with its details in one
 * transaction. Edits and deletes are refused once grouping has moved an order or a detail past its
 * Create status. Two grouping paths, a single item entered by PDA and a list of scanned
 * serial-number barcodes, do the same three steps: load the order and the pallet's stock, run the
 * matching CheckMaterielGroupParam overload, then save the order, its details and the stock in one
 * unit of work. A separate path creates an empty-pallet inbound task and posts it to
 * WCSInterfaceAddress.ReceiveTask.
 */
using System;
using AutoMapper;
using SqlSugar;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Linq;
using DORDEBEX_Core;
using DORDEBEX_Core.BaseServices;
using DORDEBEX_Core.BaseRepository;
using DORDEBEX_Core.Const;
using DORDEBEX_Core.Enums;
using DORDEBEX_Core.Helper;
using DORDEBEX_Core.Utilities;
using DORDEBEX_IBasicRepository;
using DORDEBEX_IBasicService;
using DORDEBEX_IInboundRepository;
using DORDEBEX_IInboundService;
using DORDEBEX_IStockRepository;
using DORDEBEX_IStockService;
using DORDEBEX_ITaskInfoRepository;
using DORDEBEX_DTO.Inbound;
using DORDEBEX_Model.Models;
using DORDEBEX_DTO.WCSInfo;
using Newtonsoft.Json;

namespace GalvaRex
{
    /// <summary>
    /// Gets generic CRUD for Dt_InboundOrder from ServiceBase, and overrides add, update and delete
    /// so that business checks run before the base behaviour.
    /// </summary>
    public class InboundOrderService : ServiceBase<Dt_InboundOrder, IInboundOrderRepository>, IInboundOrderService
	{
        /// <summary>
        /// Exposes the injected repository under its inbound-order interface; QueryOrderInfo pages
        /// through it.
        /// </summary>
        public IInboundOrderRepository Repository => BaseDal;

        private readonly IMapper _mapper;
        private readonly IUnitOfWorkManage _unitOfWorkManage;
        private readonly ITaskRepository _taskRepository;
        private IBasicService _basicService;
        private IStockService _stockService;
        private IInboundOrderDetailService _inboundOrderDetailService;
        public InboundOrderService(IInboundOrderRepository BaseDal,IMapper mapper, IUnitOfWorkManage unitOfWorkManage, ITaskRepository taskRepository, IBasicService basicService, IStockService stockService, IInboundOrderDetailService inboundOrderDetailService)
            : base(BaseDal)
        {
            _mapper = mapper;
            _unitOfWorkManage = unitOfWorkManage;
            _taskRepository = taskRepository;
            _basicService = basicService;
            _stockService = stockService;
            _inboundOrderDetailService = inboundOrderDetailService;
        }

        /// <summary>
        /// Turns the generic dictionary payload into an InboundOrderAddDTO, with MainData as the
        /// header and DetailData as Details, then hands it to AddInboundOrder so both entry points
        /// share the same validation and transaction.
        /// </summary>
        public override WebResponseContent AddData(SaveModel saveModel)
        {
            InboundOrderAddDTO inboundOrder = saveModel.MainData.DicToModel<InboundOrderAddDTO>();
            inboundOrder.Details = saveModel.DetailData.DicToIEnumerable<InboundOrderDetailAddDTO>();
            return AddInboundOrder(inboundOrder);
        }

        /// <summary>
        /// 新增入库单
        /// </summary>
        /// <param name="orderAddDTO"></param>
        /// <returns></returns>
        public WebResponseContent AddInboundOrder(InboundOrderAddDTO orderAddDTO)
        {
            // Every failure ends as an error WebResponseContent rather than an exception, so
            // callers only need to check Status.
            WebResponseContent webResponse = new WebResponseContent();

            try
            {
                (bool suc, string msg, object data) = CheckInboundOrderAddData(orderAddDTO);
                // Validation runs before the transaction starts, so a rejected order returns
                // without touching the database.
                if (!suc) return webResponse = WebResponseContent.Instance.Error(msg);

                // Only detail rows that carry a LocationCode occupy a location; when none do, the
                // location update is skipped.
                List<string> locationCodes = orderAddDTO.Details.Where(x => !string.IsNullOrEmpty(x.LocationCode)).Select(x => x.LocationCode).ToList();
                Dt_InboundOrder inboundOrder = _mapper.Map<Dt_InboundOrder>(orderAddDTO);
                // New orders always start in Create, the status that UpdateData, DeleteData and
                // both grouping checks require.
                inboundOrder.OrderStatus = ((int)InboundStatusEnum.Create).ObjToInt();

                // One transaction covers the location status change and the order insert, so a
                // failed insert also undoes the location occupancy.
                Db.Ado.BeginTran();

                if (locationCodes.Any())
                {
                    //库位占用
                    webResponse = _basicService.LocationInfoService.UpdateStatus(locationCodes, ((int)LocationStatusEnum.InStock).ObjToInt());
                    // A failed location update is turned into an exception so the catch block
                    // rolls back and returns its message.
                    if (!webResponse.Status)
                        throw new Exception(webResponse.Message);
                }

                //入库单添加
                BaseDal.Db.InsertNav(inboundOrder).Include(x => x.Details).ExecuteCommand();

                Db.Ado.CommitTran();
                webResponse = WebResponseContent.Instance.OK();  
            }
            catch (Exception ex)
            {
                Db.Ado.RollbackTran();
                webResponse = WebResponseContent.Instance.Error(ex.Message);              
            }

            return webResponse;
        }

        public override WebResponseContent UpdateData(SaveModel saveModel)
        {

            // Errors are written into this same response object through Error, so the caught
            // message is what gets returned.
            WebResponseContent webResponse = new WebResponseContent();
            try
            {
                // An edit must keep at least one detail row; an empty DetailData is rejected
                // before anything is loaded.
                if (saveModel.DetailData == null || saveModel.DetailData.Count == 0)
                    throw new Exception("入库单明细不能为空");

                List<InboundOrderDetailAddDTO> details = saveModel.DetailData.DicToIEnumerable<InboundOrderDetailAddDTO>();

                // If any submitted detail has a status above zero, grouping has started on it and
                // the whole edit is refused.
                if (details.FirstOrDefault(x => x.OrderDetailStatus > 0) != null)
                    throw new Exception("订单已开始组盘入库");

                // DelKeys holds the ids of details marked for deletion. They are loaded so each
                // can be checked: deleting a detail that has left Create is refused. When DelKeys
                // matches nothing, the check is skipped.
                List<Dt_InboundOrderDetail> inboundOrderDetails = _inboundOrderDetailService.Db.Queryable<Dt_InboundOrderDetail>().Where(x => saveModel.DelKeys.Contains(x.Id)).ToList();
                if (inboundOrderDetails.Count > 0)
                    if (inboundOrderDetails.FirstOrDefault(x => x.OrderDetailStatus != ((int)OrderDetailStatusEnum.Create).ObjToInt()) != null)
                        throw new Exception("存在已组盘工单，已先解盘");
                // The base update runs only after both checks pass.
                webResponse = base.UpdateData(saveModel);
            }
            catch (Exception ex)
            {
                webResponse.Error(ex.Message);
            }
            return webResponse;
        }

        /// <summary>
        /// 入库单删除
        /// </summary>
        /// <param name="keys"></param>
        /// <returns></returns>
        public override WebResponseContent DeleteData(object[] keys)
        {
            // A single order that fails either check blocks the delete of every key in the batch.
            WebResponseContent webResponse = new WebResponseContent();

            try
            {
                // First check is on the header: every selected order must still be in Create.
                List<Dt_InboundOrder> inboundOrders= BaseDal.QueryData(x=>keys.Contains(x.Id));
                if (inboundOrders.FirstOrDefault(x => x.OrderStatus != ((int)InboundStatusEnum.Create).ObjToInt()) != null)
                    throw new Exception("入库单存在组盘入库信息");

                // Second check is per order on its details, loaded with Includes by OrderNo. An
                // order whose header is still Create but has a detail that has moved on is still
                // refused, and the message names that order number.
                foreach (Dt_InboundOrder order in inboundOrders)
                {
                    List<Dt_InboundOrderDetail> orderDetails = BaseDal.Db.Queryable<Dt_InboundOrder>().Includes(x => x.Details).First(x => x.OrderNo == order.OrderNo).Details;
                    if (orderDetails != null && orderDetails.Count > 0)
                        if (orderDetails.FirstOrDefault(x => x.OrderDetailStatus != ((int)OrderDetailStatusEnum.Create).ObjToInt()) != null)
                            throw new Exception($"入库单【{order.OrderNo}】存在组盘入库信息");
                }

                // The base delete runs only after every order passes both checks.
                webResponse = base.DeleteData(keys);
            }
            catch (Exception ex)
            {
                webResponse.Error(ex.Message);             
            }

            return webResponse;
        }

        /// <summary>
        /// 检查入库单参数
        /// </summary>
        private (bool, string, object) CheckInboundOrderAddData(InboundOrderAddDTO inboundOrderAddDTO)
        {
            (bool suc, string msg, object data) = ModelValidate.ValidateModelData(inboundOrderAddDTO);
            // Checks run in a fixed order and the first failure returns: header attributes, detail
            // attributes, order type, materials on file, then upper order number uniqueness. The
            // third tuple item is the DTO itself.
            if (!suc) return (suc, msg, data);

            (bool suc1, string msg1, object data1) = ModelValidate.ValidateModelData(inboundOrderAddDTO.Details);
            if (!suc1) return (suc1, msg1, data1);

            // OrderType must equal the integer value of one member of InOrderTypeEnum; any other
            // number is rejected.
            IEnumerable<int> inboundOrderTypes = Enum.GetValues(typeof(InOrderTypeEnum)).Cast<int>();
            if (!inboundOrderTypes.Contains(inboundOrderAddDTO.OrderType))
            {
                return (false, "未找到该单据类型", inboundOrderAddDTO);
            }

            List<string> materielCodes = inboundOrderAddDTO.Details.Select(x => x.MaterielCode).ToList();
            // All detail material codes are checked in one call, so one unknown code rejects the
            // whole order.
            if (!_basicService.MaterielInfoService.ExsitMateriels(materielCodes))
            {
                return (false, "有物料信息未录入，请录入物料信息", inboundOrderAddDTO);
            }

            // The query also requires the stored UpperOrderNo to be non-empty, so an existing
            // order with an empty UpperOrderNo never counts as a duplicate.
            if(BaseDal.QueryFirst(x=>x.UpperOrderNo== inboundOrderAddDTO.UpperOrderNo&&!string.IsNullOrEmpty(x.UpperOrderNo))!=null)
            {
                return (false, "单据已存在", inboundOrderAddDTO);
            }

            return (true, "成功", inboundOrderAddDTO);
        }
    
        /// <summary>
        /// Loads the header together with its Details through Includes. Both grouping paths rely on
        /// Details being filled by this call.
        /// </summary>
        public Dt_InboundOrder GetInboundOrder(string inboundOrderNo)
        {
            return BaseDal.Db.Queryable<Dt_InboundOrder>().Includes(x => x.Details).First(x => x.OrderNo == inboundOrderNo);
        }

        /// <summary>
        /// 更新单据
        /// </summary>
        /// <param name="inboundOrder"></param>
        /// <returns></returns>
        public bool UpdateDataWithDetail(Dt_InboundOrder inboundOrder)
        {
            // UpdateNav with Include(Details) updates the header and its loaded details together
            // and returns the command's success flag.
            return Db.UpdateNav(inboundOrder).Include(x => x.Details).ExecuteCommand();
        }

        /// <summary>
        /// 上架一个空托盘
        /// </summary>
        /// <param name="materielGroupDTO"></param>
        public WebResponseContent PdaAddEmptyStockInfo(PdaMaterielGroupDTO materielGroupDTO)
        {

            try
            {
                // A pallet that already has any stock record cannot be registered as empty.
                Dt_StockInfo stockInfo = _stockService.StockInfoService.Repository.GetStockInfo(materielGroupDTO.PalletCode);
                if (stockInfo != null)
                    throw new Exception($"托盘号【{ stockInfo.PalletCode}】已存在组盘信息");

                // If an EmptyStockIn task already exists for this pallet, nothing new is created
                // and that task is only sent again. The stock and task are committed before the
                // post, so after a failed post a later call for the same pallet takes this path.
                Dt_Task task = _taskRepository.QueryFirst(x => x.PalletCode == materielGroupDTO.PalletCode && x.TaskType == ((int)TaskTypeEnum.EmptyStockIn).ObjToInt());
                if (task == null)
                {

                    // The new task targets SC01 for next address, target address and roadway.
                    // OrderNo is the current date as yyMMdd, and TaskNum comes from the SeqTaskNum
                    // sequence.
                    task = new Dt_Task
                    {
                        CurrentAddress = "",
                        NextAddress = "SC01",
                        SourceAddress = "",
                        TargetAddress = "SC01",
                        Creater = "System",
                        PalletCode = materielGroupDTO.PalletCode,
                        Roadway = "SC01",
                        OrderNo = DateTime.Now.ToString("yyMMdd"),
                        TaskNum = _taskRepository.GetTaskNum("SeqTaskNum"),
                        TaskState = ((int)InTaskStatusEnum.Start).ObjToInt(),
                        TaskType = ((int)TaskTypeEnum.EmptyStockIn).ObjToInt(),
                        CreateDate = DateTime.Now,
                        Dispatchertime = DateTime.Now
                    };

                    // The empty stock record and the task are inserted in one transaction, so one
                    // is never saved without the other.
                    Db.Ado.BeginTran();

                    _stockService.StockInfoService.AddStockEmpty(materielGroupDTO.PalletCode);
                    _taskRepository.AddData(task);

                    Db.Ado.CommitTran();
                }

                // The endpoint takes a list, so the single task is wrapped in a one-item list
                // before mapping to WMSTaskDTO and serialising to JSON.
                List<WMSTaskDTO> wmsTask = _mapper.Map<List<WMSTaskDTO>>(new List<Dt_Task> { task });
                var result = HttpHelper.PostAsync(WCSInterfaceAddress.ReceiveTask, wmsTask.ToJson(), "application/json", new Dictionary<string, string>());
                // Reading Result blocks until the post finishes; a null body is reported as a
                // timeout.
                if (result.Result==null)
                    throw new Exception("向WCS下发空托入库任务超时");

               // The reply is read as a WebResponseContent. A null reply and a reply with Status
               // false both become exceptions carrying a message.
               WebResponseContent webResponseContent = JsonConvert.DeserializeObject<WebResponseContent>(result.Result);
                if (webResponseContent == null)
                    throw new Exception("下发空托入库任务WCS无响应");
                if (!webResponseContent.Status)
                    throw new Exception(webResponseContent.Message);

                return WebResponseContent.Instance.OK();
            }
            catch (Exception ex)
            {
                Db.Ado.RollbackTran();
                return WebResponseContent.Instance.Error(ex.Message);               
            }        
        }

        public WebResponseContent PdaAddStockInfo(PdaMaterielGroupDTO pdaMaterielGroupDTO)
        {
            WebResponseContent webResponse = new WebResponseContent();
            try
            {
                // The three lookups may each return null; CheckMaterielGroupParam decides which of
                // those cases are errors.
                Dt_MaterielInfo materielInfo = _basicService.MaterielInfoService.GetMaterielInfo(pdaMaterielGroupDTO.MaterielCode);
                Dt_InboundOrder inboundOrder = GetInboundOrder(pdaMaterielGroupDTO.OrderNo);
                Dt_StockInfo stockInfo = _stockService.StockInfoService.GetStockByPalletCode(pdaMaterielGroupDTO.PalletCode);

                (bool suc,string msg,object data)=CheckMaterielGroupParam(pdaMaterielGroupDTO, materielInfo, inboundOrder, stockInfo);
                // The PDA check refuses any pallet that already has a stock record, so a new
                // Dt_StockInfo with an empty Details list is built below.
                if (!suc) return webResponse = WebResponseContent.Instance.Error(msg);

                if (stockInfo == null)
                {
                    stockInfo = new Dt_StockInfo
                    {
                        Details = new List<Dt_StockInfoDetail>()
                    };
                }

                // Stock lines are keyed by material code plus batch number. A matching line gets
                // more quantity; otherwise a new line is added.
                Dt_StockInfoDetail stockInfoDetail = stockInfo.Details.Where(x => pdaMaterielGroupDTO.MaterielCode == x.MaterielCode && x.BatchNo == pdaMaterielGroupDTO.BatchNo).FirstOrDefault();

                if (stockInfoDetail == null)
                {
                    // SerialNumber joins order number, material code, batch and quantity with " |
                    // ". For example, order IN01, material M1, batch B1 and quantity 5 give "IN01
                    // | M1 | B1 | 5".
                    stockInfoDetail = new Dt_StockInfoDetail
                    {
                        Status = ((int)StockStatusEmun.InStock).ObjToInt(),
                        StockId = stockInfo.Id,
                        OrderNo = inboundOrder.OrderNo,
                        MaterielName = materielInfo.MaterielName,
                        MaterielCode = materielInfo.MaterielCode,
                        BatchNo = pdaMaterielGroupDTO.BatchNo,
                        StockQuantity = pdaMaterielGroupDTO.ReceiptQuantity,
                        SerialNumber = $"{inboundOrder.OrderNo} | {materielInfo.MaterielCode} | {pdaMaterielGroupDTO.BatchNo} | {pdaMaterielGroupDTO.ReceiptQuantity}",
                        Creater = "System"
                    };

                    // Header fields are set only when the stock record is new, that is while Id is
                    // still 0.
                    if (stockInfo.Id == 0)
                    {
                        stockInfo.PalletCode = pdaMaterielGroupDTO.PalletCode;
                        stockInfo.StockStatus = ((int)StockStatusEmun.InStock).ObjToInt();
                        stockInfo.Creater = "System";
                    }
                    stockInfo.Details.Add(stockInfoDetail);
                }
                else
                {
                    // When a line already exists, the receipt is added to its quantity and the
                    // serial number is rebuilt with the new total cast to int. For example, 5 plus
                    // 3 gives a serial ending in "| 8".
                    stockInfoDetail.StockQuantity += pdaMaterielGroupDTO.ReceiptQuantity;
                    stockInfoDetail.SerialNumber = $"{inboundOrder.OrderNo} | {materielInfo.MaterielCode} | {pdaMaterielGroupDTO.BatchNo} | {(int)stockInfoDetail.StockQuantity}";
                }

                // The check has already confirmed that a detail with this material and batch
                // exists and has at least one unit left to receive.
                Dt_InboundOrderDetail orderDetail = inboundOrder.Details.Where(x => materielInfo.MaterielCode == x.MaterielCode && x.BatchNo == pdaMaterielGroupDTO.BatchNo).FirstOrDefault();
                orderDetail.ReceiptQuantity++;

                // The detail becomes OverIn when its OverInQuantity equals its OrderQuantity;
                // otherwise it becomes InPart.
                orderDetail.OrderDetailStatus = orderDetail.OverInQuantity == orderDetail.OrderQuantity ? ((int)OrderDetailStatusEnum.OverIn).ObjToInt() : ((int)OrderDetailStatusEnum.InPart).ObjToInt();

                // The order becomes Finish once no detail is left in any status other than OverIn.
                // Otherwise a Create order moves to InPart, and an InPart order stays as it is.
                if (inboundOrder.Details.FirstOrDefault(x => x.OrderDetailStatus != ((int)OrderDetailStatusEnum.OverIn).ObjToInt()) == null)
                {
                    inboundOrder.OrderStatus = ((int)InboundStatusEnum.Finish).ObjToInt();
                }
                else if (inboundOrder.OrderStatus == ((int)InboundStatusEnum.Create).ObjToInt())
                {
                    inboundOrder.OrderStatus = ((int)InboundStatusEnum.InPart).ObjToInt();
                }

                // The header update, the single detail update and the stock save share one unit of
                // work, so a failure in any of them rolls back all three.
                _unitOfWorkManage.BeginTran();

                UpdateData(inboundOrder);
                _inboundOrderDetailService.UpdateData(orderDetail);
                _stockService.StockInfoService.AddMaterielGroup(stockInfo);

                _unitOfWorkManage.CommitTran();

                webResponse.OK();
            }
            catch (Exception ex)
            {
                _unitOfWorkManage.RollbackTran();
                webResponse.Error(ex.Message);
            }

            return webResponse;
        }

        public WebResponseContent MaterielGroup(MaterielGroupDTO materielGroupDTO)
        {
            WebResponseContent webResponse = new WebResponseContent();

            try
            {
                // Scanned barcode strings are parsed into MatSerialNumberDTO items using the
                // BarCode rule, and each item is validated before any lookup.
                List<MatSerialNumberDTO> matSerialNumberDTOs = CodeAnalysisHelper.CodeAnalysis<MatSerialNumberDTO>(AnalysisCode.BarCode,materielGroupDTO.SerialNumbers);
                (bool suc,string msg,object data)=ModelValidate.ValidateModelData(matSerialNumberDTOs);
                if (!suc) return webResponse = WebResponseContent.Instance.Error(msg);

                // Material codes are reduced to distinct values. The check compares this count
                // with the number of loaded material infos, so one unknown code makes the two
                // counts differ.
                List<string> materielCodes= matSerialNumberDTOs.GroupBy(x=>x.MaterielCode).Select(x=>x.Key).ToList();                
                List<Dt_MaterielInfo> materielInfos =  _basicService.MaterielInfoService.GetMaterielInfos(materielCodes);
                Dt_InboundOrder inboundOrder=GetInboundOrder(materielGroupDTO.OrderNo);
                Dt_StockInfo stockInfo = _stockService.StockInfoService.GetStockByPalletCode(materielGroupDTO.PalletCode);
                
                (bool suc1, string msg1, object data1) = CheckMaterielGroupParam(materielGroupDTO, matSerialNumberDTOs, materielInfos, materielCodes, inboundOrder, stockInfo);
                if (!suc1) return webResponse = WebResponseContent.Instance.Error(msg1);

                if (stockInfo == null)
                {
                    stockInfo = new Dt_StockInfo
                    {
                        Details = new List<Dt_StockInfoDetail>()
                    };
                }

                // Each scanned barcode becomes its own stock line. MaterielName is taken from the
                // loaded infos and falls back to an empty string.
                List<Dt_StockInfoDetail> stockInfoDetails= _mapper.Map<List<Dt_StockInfoDetail>>(matSerialNumberDTOs);
                stockInfoDetails.ForEach(x =>
                {
                    x.Status = ((int)StockStatusEmun.InStock).ObjToInt();
                    x.OrderNo = inboundOrder.OrderNo;
                    x.MaterielName = materielInfos.FirstOrDefault(v => v.MaterielCode == x.MaterielCode)?.MaterielName ?? "";
                    x.StockId = stockInfo.Id;
                });

                // An existing pallet record keeps its code and status; only a new one (Id 0) gets
                // them set.
                if (stockInfo.Id == 0)
                {
                    stockInfo.PalletCode = materielGroupDTO.PalletCode;
                    stockInfo.StockStatus = ((int)StockStatusEmun.InStock).ObjToInt();
                }

                stockInfo.Details.AddRange(stockInfoDetails);
                List<Dt_InboundOrderDetail> inboundOrderDetails = new List<Dt_InboundOrderDetail>();
                // For each distinct material, the quantities of all its scanned lines are summed
                // and passed once to UpdateReceiptQuantity, together with every order detail for
                // that material. For example, two M1 barcodes of 10 and 5 pass 15. The details it
                // returns are the ones to save.
                for (int i = 0; i < materielCodes.Count; i++)
                {
                    decimal quantity= stockInfoDetails.Where(x=>x.MaterielCode== materielCodes[i]).Sum(x=>x.StockQuantity);
                    inboundOrderDetails.AddRange(_inboundOrderDetailService.UpdateReceiptQuantity(inboundOrder.Details.Where(x => x.MaterielCode == materielCodes[i]).ToList(), quantity));//允许存在一个物料数据同时对着两个单据以上且数量部分上架完成的情况
                }

                // The order is Finish only when every returned detail is OverIn and every detail
                // that was not returned is OverIn as well. Otherwise a Create order becomes
                // InPart.
                List<int> updateDetailIds = inboundOrderDetails.Select(x => x.Id).ToList();//更新的单据中
                if (inboundOrderDetails.FirstOrDefault(x => x.OrderDetailStatus != ((int)OrderDetailStatusEnum.OverIn).ObjToInt()) == null &&
                    inboundOrder.Details.FirstOrDefault(x=>!updateDetailIds.Contains(x.Id) && x.OrderDetailStatus != ((int)OrderDetailStatusEnum.OverIn).ObjToInt()) == null)
                {
                    inboundOrder.OrderStatus = ((int)InboundStatusEnum.Finish).ObjToInt();
                }
                else if (inboundOrder.OrderStatus == ((int)InboundStatusEnum.Create).ObjToInt())
                {
                    inboundOrder.OrderStatus = ((int)InboundStatusEnum.InPart).ObjToInt();
                }

                // Saving is delegated so that the header, the changed details and the stock are
                // written in one unit of work.
                webResponse = MaterielGroupUpdateData(inboundOrder, inboundOrderDetails, stockInfo);
            }
            catch(Exception ex)
            {
                webResponse = WebResponseContent.Instance.Error(ex.Message);
            }             

            return webResponse;
        }

        /// <summary>
        /// Updates the header, updates the given details and saves the stock through
        /// AddMaterielGroup inside one unit of work. Any exception rolls back all three and is
        /// returned as an error response.
        /// </summary>
        public WebResponseContent MaterielGroupUpdateData(Dt_InboundOrder inboundOrder, List<Dt_InboundOrderDetail> inboundOrderDetails, Dt_StockInfo stockInfo)
        {
            try
            {
                _unitOfWorkManage.BeginTran();

                UpdateData(inboundOrder);
                _inboundOrderDetailService.UpdateData(inboundOrderDetails);
                _stockService.StockInfoService.AddMaterielGroup(stockInfo);

                _unitOfWorkManage.CommitTran();

                return WebResponseContent.Instance.OK();
            }
            catch (Exception e)
            {
                _unitOfWorkManage.RollbackTran();
                return WebResponseContent.Instance.Error(e.Message);
            }
        }

        /// <summary>
        /// PDA single-item checks, first failure returns. It refuses a pallet with any task or any
        /// stock record, a missing material, and an order that is missing, has no details or is not
        /// in Create or InPart. On success the third item is the matching order detail, not the
        /// DTO.
        /// </summary>
        public (bool, string, object) CheckMaterielGroupParam(PdaMaterielGroupDTO materielGroupDTO, Dt_MaterielInfo materielInfo, Dt_InboundOrder inboundOrder, Dt_StockInfo stockInfo)
        {            
            if (_taskRepository.QueryFirst(x => x.PalletCode == materielGroupDTO.PalletCode) != null)
            {
                return (false, "该托盘号已有任务", materielGroupDTO);
            }

            // Both branches reject any existing stock record; the two messages only separate a
            // pallet that is already located and not InStock from every other existing record.
            if (stockInfo != null && !string.IsNullOrEmpty(stockInfo.LocationCode) && stockInfo.StockStatus != ((int)StockStatusEmun.InStock).ObjToInt())
            {
                return (false, "已上架的托盘不能再次组盘", materielGroupDTO);
            }
            else if (stockInfo != null)
            {
                return (false, "已组盘的托盘不能再次组盘", materielGroupDTO);
            }

            if (materielInfo == null)
            {
                return (false, "有物料信息未录入，请录入物料信息", materielGroupDTO);
            }

            if (inboundOrder == null)
            {
                return (false, "单据不存在", materielGroupDTO);
            }
            else if (inboundOrder.Details == null || inboundOrder.Details.Count == 0)
            {
                return (false, "无单据明细信息", materielGroupDTO);
            }
            else if (inboundOrder.OrderStatus != ((int)InboundStatusEnum.Create).ObjToInt() && inboundOrder.OrderStatus != ((int)InboundStatusEnum.InPart).ObjToInt())
            {
                return (false, "该单据不可再组盘", materielGroupDTO);
            }

            // materielInfo is known to be non-null here because of the earlier check, so its
            // MaterielCode can be read safely.
            Dt_InboundOrderDetail inboundOrderDetail = inboundOrder.Details.Where(x => materielInfo.MaterielCode == x.MaterielCode && x.BatchNo == materielGroupDTO.BatchNo).FirstOrDefault();
            if (inboundOrderDetail == null)
            {
                return (false, "物料或批次号有误", materielGroupDTO);
            }
            // At least one unit must remain. For example, OrderQuantity 10 with ReceiptQuantity 9
            // leaves 1 and passes, while 9.5 leaves 0.5 and is rejected.
            if (inboundOrderDetail.OrderQuantity-inboundOrderDetail.ReceiptQuantity<1)
            {
                return (false, "组盘超出单据数量", materielGroupDTO);
            }

            return (true, "成功", inboundOrderDetail);
        }

        /// <summary>
        /// Barcode grouping checks, first failure returns. Unlike the PDA check, an existing stock
        /// record that is InStock or has no location is accepted, so more items can be added to a
        /// pallet that is already grouped.
        /// </summary>
        public (bool, string, object) CheckMaterielGroupParam(MaterielGroupDTO materielGroupDTO, List<MatSerialNumberDTO> matSerialNumberDTOs, List<Dt_MaterielInfo> materielInfos, List<string> materielCodes, Dt_InboundOrder inboundOrder, Dt_StockInfo stockInfo)
        {
            (bool suc, string msg, object data) = ModelValidate.ValidateModelData(materielGroupDTO);
            if (!suc) return (suc, msg, data);

            if (_taskRepository.QueryFirst(x => x.PalletCode == materielGroupDTO.PalletCode) != null)
            {
                return (false, "该托盘号已有任务", materielGroupDTO);
            }

            if (stockInfo != null && !string.IsNullOrEmpty(stockInfo.LocationCode) && stockInfo.StockStatus != ((int)StockStatusEmun.InStock).ObjToInt())
            {
                return (false, "已上架的托盘不能再次组盘", materielGroupDTO);
            }

            // If any scanned serial number already exists in stock details, the whole scan is
            // rejected.
            if (_stockService.StockInfoDetailService.ExistSerialNumbers(materielGroupDTO.SerialNumbers))
            {
                return (false, "有序列号在库存中已存在", materielGroupDTO);
            }

            // materielCodes is distinct, so fewer infos than codes means at least one material is
            // not on file.
            if (!(materielInfos.Count == materielCodes.Count))
            {
                return (false, "有物料信息未录入，请录入物料信息", materielGroupDTO);
            }
            else if (materielCodes.Count > 1 && materielInfos.FirstOrDefault(x => !x.IsMixMateriel) != null)
            {
                return (false, "有物料不可混料组盘", materielGroupDTO);
            }

            // Batches are grouped the same way; more than one batch also needs IsMixMateriel on
            // every material.
            List<string> batchNos = matSerialNumberDTOs.GroupBy(x => x.BatchNo).Select(x => x.Key).ToList();
            if(batchNos.Count > 1 && materielInfos.FirstOrDefault(x => !x.IsMixMateriel) != null)
            {
                return (false, "有物料不可混批组盘", materielGroupDTO);
            }

            if (inboundOrder == null)
            {
                return (false, "单据不存在", materielGroupDTO);
            }
            else if (inboundOrder.Details == null || inboundOrder.Details.Count == 0)
            {
                return (false, "无单据明细信息", materielGroupDTO);
            }
            else if (inboundOrder.OrderStatus != ((int)InboundStatusEnum.Create).ObjToInt() && inboundOrder.OrderStatus != ((int)InboundStatusEnum.InPart).ObjToInt())
            {
                return (false, "该单据不可再组盘", materielGroupDTO);
            }

            // Each scanned material must appear in at least one order detail. Counting the
            // distinct material codes among the matching details finds any scanned material that
            // is absent.
            List<Dt_InboundOrderDetail> inboundOrderDetails = inboundOrder.Details.Where(x => materielCodes.Contains(x.MaterielCode)).ToList();
            if (inboundOrderDetails.GroupBy(x => x.MaterielCode).Count() != materielCodes.Count)
            {
                return (false, "有物料不在单据内", materielGroupDTO);
            }
            //获取累计上架数量或累计收货数量已达到单据数量的物料
            var outOfRange = inboundOrder.Details.Where(x => materielCodes.Contains(x.MaterielCode)).GroupBy(x => x.MaterielCode).FirstOrDefault(x => x.Sum(v => v.OverInQuantity) >= x.Sum(v => v.OrderQuantity) || x.Sum(v => v.ReceiptQuantity) >= x.Sum(v => v.OrderQuantity));
            if(outOfRange != null)
            {
                return (false, "有物料超出单据数量", materielGroupDTO);
            }

            return (true, "成功", materielGroupDTO);
        }


        /// <summary>
        ///通过PDA输入入库单号查询数据
        /// </summary>
        /// <param name="pageNo"></param>
        /// <param name="orderNo"></param>
        /// <returns></returns>
        public WebResponseContent QueryOrderInfo(int pageNo, string orderNo)
        {
            // Both branches return pages of 10 orders, newest CreateDate first, projected to
            // OrderNo, UpperOrderNo, CreateDate and Creater. An empty orderNo lists all orders,
            // while a given one must match OrderNo exactly.
            if (string.IsNullOrEmpty(orderNo))
            {

                List<Dt_InboundOrder> inboundOrders = Repository.QueryPage(x => true, pageNo, 10, new Dictionary<string, OrderByType> { { "CreateDate", OrderByType.Desc } }).Rows;
                var data = from x in inboundOrders
                           select new { x.OrderNo, x.UpperOrderNo, x.CreateDate, x.Creater };
                return WebResponseContent.Instance.OK(null, data);
            }
            else
            {
                List<Dt_InboundOrder> inboundOrders = Repository.QueryPage(x => x.OrderNo == orderNo, pageNo, 10, new Dictionary<string, OrderByType> { { "CreateDate", OrderByType.Desc } }).Rows;

                var data = from x in inboundOrders
                           select new { x.OrderNo, x.UpperOrderNo, x.CreateDate, x.Creater };
                return WebResponseContent.Instance.OK(null, data);
            }
        }


    }

}
