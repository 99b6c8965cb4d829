namespace QUABERIX.Component.BackTesting{using System;using System.Collections.Generic;using System.Linq;using System.Text;using System.Threading.Tasks;using QUABERIX.Engine.BackTesting;using QUABERIX.Common.Models;public class MonthReturnModel:ModelBase{[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]public static  MonthReturnModel GetMonthReturnModel(MonthReturnInfo info){var model=new MonthReturnModel();var 
data=info.Month.Split('-');model.Year=Convert.ToInt32(data[0]);model.Month=Convert.ToInt32(data[1]);model.Rate=info.Rate;return model;}int _year;public int 
Year{get{return _year;}set{SetProperty(ref _year,value);}}int _month;public int 
Month{get{return _month;}set{SetProperty(ref _month,value);}}double _rate;public double 
Rate{get{return _rate;}set{SetProperty(ref _rate,value);}}[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]public MonthReturnModel(){}}}
