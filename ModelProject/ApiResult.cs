/*
 * Wraps a call outcome as a success flag, a result and an error text. NewResult sets Success true
 * with a null Error; NewError sets Success false and Result to default(T), which is null for
 * reference types and zero for numbers.
 */
using System;

namespace ModelProject
{
    /// <summary>
    /// A wrapper containing a success flag, error message and wrapped result
    /// </summary>
    public class ApiResult<T>
    {
        public bool Success { get; private set; }
        
        public T Result { get; private set; }

        public String Error { get; private set; }

        public ApiResult(bool success, T result, String error) {
            Success = success;
            Result = result;
            Error = error;
        }

        public static ApiResult<T> NewResult(T result) { 
            return new ApiResult<T>(true, result, null);
        }

        public static ApiResult<T> NewError(String error) {
            return new ApiResult<T>(false, default(T), error);
        }
    }
}
